/*
 * Turns one player's button presses into game actions: Transfer sends energy to the other player,
 * holding Reset marks this player ready on the shared Resetter and releasing it clears that mark,
 * and Chirp plays a sound.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour
{
    private EnergyManager em;
    private PlayerMovement pm;
    private Rewired.Player player;
    private Resetter reset;
    private AudioSource audioSource;

    void Start()
    {
        pm = GetComponent<PlayerMovement>();
        // The Resetter is taken from the same GameManager object as the EnergyManager.
        em = GameObject.Find("GameManager").GetComponent<EnergyManager>();
        reset = em.gameObject.GetComponent<Resetter>();
        audioSource = GetComponent<AudioSource>();
    }

    void Update()
    {
        if (pm.player.GetButtonDown("Transfer"))
        {
            if (pm.playerID == 0)
                em.TransferEnergy(0, 1);
            else
                em.TransferEnergy(1, 0);
        }
        if (pm.player.GetButtonDown("Reset"))
        {
            if (pm.playerID == 0)
                reset.oneReady = true;
            else
                reset.twoReady = true;
            // Check runs on both press and release, so the Resetter sees every change to either
            // flag.
            reset.Check();
        }
        else if (pm.player.GetButtonUp("Reset"))
        {
            if (pm.playerID == 0)
                reset.oneReady = false;
            else
                reset.twoReady = false;
            reset.Check();
        }

        if (pm.player.GetButtonDown("Chirp") && !audioSource.isPlaying)
            audioSource.Play();
    }
}
