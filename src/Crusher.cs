/*
 * Drops this object onto a player whose energy reaches limitor, then raises it again. Entering the
 * trigger with enough energy locks the player's movement and starts Crush. Crush tweens the object
 * down with DOTween, waits, plays the impact sound and tweens it back. If the player's body hit
 * this collider during the drop, OnCollisionEnter2D has already hidden their sprite and children,
 * and the player stays locked; otherwise movement, collider and physics are restored.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class Crusher : MonoBehaviour
{
    private EnergyManager em;
    public int limitor;

    float myY;
    public float endPos;
    public float dur;
    public float seconds;

    public AudioClip moveSound;
    public AudioClip impactSound;
    private AudioSource audioSource;

    void Start()
    {
        // This needs a scene object named GameManager that carries an EnergyManager.
        em = GameObject.Find("GameManager").GetComponent<EnergyManager>();
        myY = transform.position.y;
        audioSource = GetComponent<AudioSource>();
    }
    private void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.gameObject.tag == "Player")
        {
            int p = em.CheckEnergy(coll.GetComponent<PlayerMovement>().playerID);
            // The test is >=, so energy equal to limitor is enough; for example, limitor 3
            // triggers at 3.
            if (p >= limitor)
            {
                StartCoroutine(Crush(coll.gameObject));
                coll.GetComponent<PlayerMovement>().lockMovement(true);
            }
        }
    }
    private void OnCollisionEnter2D(Collision2D coll)
    {
        if(coll.gameObject.tag == "Player")
        {
            coll.gameObject.GetComponent<SpriteRenderer>().enabled = false;
            foreach (Transform child in coll.gameObject.transform)
            {
                child.gameObject.SetActive(false);
            }
        }
    }
    private IEnumerator Crush(GameObject player)
    {
        transform.DOMoveY(endPos, dur);
        audioSource.clip = moveSound;
        audioSource.Play();
        yield return new WaitForSeconds(seconds);
        player.GetComponent<PlayerMovement>().lockMovement(true);
        audioSource.clip = impactSound;
        audioSource.Play();

        // A sprite that is still visible means OnCollisionEnter2D did not run for this player, so
        // the player is released.
        if (player.GetComponent<SpriteRenderer>().enabled == true)
        {
            player.GetComponent<PlayerMovement>().lockMovement(false);
            player.gameObject.GetComponent<BoxCollider2D>().enabled = true;
            player.gameObject.GetComponent<Rigidbody2D>().simulated = true;
        }
        // The return trip always takes 1 second, whatever dur is set to.
        transform.DOMoveY(myY, 1f);
    }
}
