/*
 * Opens a player to receiving energy while they stand in this trigger by setting receiving_open on
 * their PlayerStats in EnergyManager, and closes it on exit. Players tracks the player transforms
 * currently inside.
 */
using System.Collections.Generic;
using UnityEngine;

public class Negative_Pad : MonoBehaviour
{
    private EnergyManager energyManager;
    public List<Transform> Players;
    // Start is called before the first frame update
    void Start()
    {
        energyManager = FindObjectOfType<EnergyManager>();
        Players = new List<Transform>();
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player")
        {
            Players.Add(other.gameObject.transform);
            int id = other.gameObject.GetComponent<PlayerMovement>().playerID;
            // EnergyManager.TransferEnergy requires this flag on the receiving player before any
            // transfer starts.
            energyManager.player_stats[id].receiving_open = true;
        }
    }
    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player")
        {
            int id = other.gameObject.GetComponent<PlayerMovement>().playerID;
            // Exiting sets the flag to false, whatever other pad may also have set it.
            energyManager.player_stats[id].receiving_open = false;
            Players.Remove(other.gameObject.transform);
        }
    }
}
