/*
 * Starts a Moving_Platforms object when a player with energy above limitor enters, stays in, or
 * leaves this trigger; act chooses which of the three applies. ActivatePlat writes endPos and
 * moveDur into the platform and calls MoveThis. Every path checks platform.isMoving first, so a
 * platform that is already moving is left alone. The enter and exit paths play on and off sounds;
 * the stay path plays none.
 */
using UnityEngine;

public class actMovingPlat : MonoBehaviour
{
    public Moving_Platforms platform;
    public ActivationType act;
    /// <summary>
    /// The test is strict: energy must be above this value, so limitor 3 needs 4.
    /// </summary>
    public int limitor;

    private EnergyManager em;

    public Vector2 endPos;
    public float moveDur;
    private AudioSource source;

    public enum ActivationType
    {
        TriggerEnter,
        TriggerExit,
        TriggerStay
    };

    /// <summary>
    /// The lookups are done in Awake, so they are ready before any trigger callback runs.
    /// </summary>
    void Awake()
    {
        em = FindObjectOfType<EnergyManager>();
        source = GetComponent<AudioSource>();
    }
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (act == ActivationType.TriggerEnter)
        {
            if (other.gameObject.tag == "Player" && platform.isMoving == false)
            {
                int p = em.CheckEnergy(other.GetComponent<PlayerMovement>().playerID);
                if (p > limitor)
                {
                    ActivatePlat();
                    source.PlayOneShot((AudioClip)Resources.Load("SFX/Activator_On_v1"));
                }
            }
        }
    }
    private void OnTriggerStay2D(Collider2D other)
    {
        if (act == ActivationType.TriggerStay)
        {
            if (other.gameObject.tag == "Player" && platform.isMoving == false)
            {
                int p = em.CheckEnergy(other.GetComponent<PlayerMovement>().playerID);
                if (p > limitor)
                {
                    ActivatePlat();
                }
            }
        }
    }
    private void OnTriggerExit2D(Collider2D other)
    {
        if (act == ActivationType.TriggerExit)
        {
            if (other.gameObject.tag == "Player" && platform.isMoving == false)
            {
                int p = em.CheckEnergy(other.GetComponent<PlayerMovement>().playerID);
                if (p > limitor)
                {
                    ActivatePlat();
                    source.PlayOneShot((AudioClip)Resources.Load("SFX/Activator_Off_v1"));
                }
            }
        }
    }
    private void ActivatePlat()
    {
        // The target and duration are overwritten each time, so the values in the Inspector of
        // this activator decide where the platform goes.
        platform.end_position = endPos;
        platform.total_move_time = moveDur;
        platform.MoveThis();
    }
}
