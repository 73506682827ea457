/*
 * Gives a player one energy unit through EnergyManager.AddEnergy each time the player enters this
 * trigger. Both the "Player" and "player" tags are accepted.
 */
using UnityEngine;

public class Carpet_Pad : MonoBehaviour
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
        if (collision.gameObject.tag.Equals("Player")||collision.gameObject.tag.Equals("player"))
        {
            int currentIndex = collision.GetComponent<PlayerMovement>().playerID;
            // The return code from AddEnergy, such as 1 when the player is full, is ignored.
            energyManager.AddEnergy(currentIndex);
            Debug.Log("Player "+ currentIndex +" is stepping on");
        }
    }
}
