/*
 * Keeps a Portal active while a collider with energy above limitor stays in this trigger, and
 * deactivates it when any collider leaves.
 */
using UnityEngine;

public class actTeleporter : MonoBehaviour
{
    public Portal portal;
    public int limitor;
    private AudioSource source;

    private EnergyManager em;
    void Awake()
    {
        em = FindObjectOfType<EnergyManager>();
        source = GetComponent<AudioSource>();
    }
    private void OnTriggerStay2D(Collider2D other)
    {
        // Every collider in the trigger must carry PlayerMovement.
        int p = em.CheckEnergy(other.GetComponent<PlayerMovement>().playerID);
        if (p > limitor)
        {
            // The on sound plays only when the portal switches from inactive to active.
            if (portal.isActive == false) source.PlayOneShot((AudioClip)Resources.Load("SFX/Activator_On_v1"));
            portal.isActive = true;
        }
    }
    private void OnTriggerExit2D(Collider2D other)
    {
        // The off sound plays on every exit, even if the portal was already inactive.
        portal.isActive = false;
        source.PlayOneShot((AudioClip)Resources.Load("SFX/Activator_Off_v1"));
    }
}
