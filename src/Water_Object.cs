/*
 * Takes one energy unit from a player through EnergyManager.ReduceEnergy each time the player
 * enters this trigger. A player already at zero stays at zero.
 */
using UnityEngine;

public class Water_Object : MonoBehaviour
{
    /// <summary>
    /// Start does not look this up, so it must be assigned in the Inspector.
    /// </summary>
    [SerializeField]
    private EnergyManager energyManager;

    // Start is called before the first frame update
    void Start()
    {

    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag.Equals("Player") || collision.gameObject.tag.Equals("player"))
        {
            int currentIndex = collision.GetComponent<PlayerMovement>().playerID;
            energyManager.ReduceEnergy(currentIndex);
            Debug.Log("Player " + currentIndex + " is stepping on");
        }
    }
}
