/*
 * Breaks once when an object tagged Crusher hits it: each player tagged at startup gets energy
 * added, a break sound plays and the sprite is hidden.
 */
using UnityEngine;

public class Lightbulb : MonoBehaviour
{
    private EnergyManager em;
    GameObject[] Players;
    private bool energyGranted;
    private AudioSource audioSource;
    private void Start()
    {
        em = FindObjectOfType<EnergyManager>();
        // Cached once, so objects tagged Player later are not given energy.
        Players = GameObject.FindGameObjectsWithTag("Player");
        audioSource = GetComponent<AudioSource>();
    }

    private void OnCollisionEnter2D(Collision2D other)
    {
        if (other.gameObject.tag == "Crusher" && !energyGranted)
        {
            foreach (GameObject playerObject in Players)
            {
                    em.AddEnergy(playerObject.GetComponent<PlayerMovement>().playerID);
            }

            audioSource.PlayOneShot((AudioClip)Resources.Load("SFX/LightbulbBreak_v1"));
            SpriteRenderer spriteRenderer = GetComponent<SpriteRenderer>();
            spriteRenderer.enabled = false;
            // Makes the grant one-time; the collider stays active, but further crusher hits do
            // nothing.
            energyGranted = true;
        }
    }
}
