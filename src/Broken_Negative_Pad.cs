/*
 * Lets a player standing in this trigger receive energy at half rate. On entry it sets
 * receiving_open and receive_half on that player's PlayerStats in EnergyManager and adds the
 * player to Players; on exit it clears both flags and removes the player.
 */
using System.Collections.Generic;
using UnityEngine;

public class Broken_Negative_Pad : MonoBehaviour
{
    private EnergyManager energyManager;
    public List<Transform> Players;
    // Start is called before the first frame update
    void Start()
    {
        energyManager = FindObjectOfType<EnergyManager>();
        // The list is replaced here, so any entries set in the Inspector are dropped at start.
        Players = new List<Transform>();
    }
    

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player")
        {
            Players.Add(other.gameObject.transform);
            int id = other.gameObject.GetComponent<PlayerMovement>().playerID;
            energyManager.player_stats[id].receiving_open = true;
            // EnergyManager.TransferEnergy checks this flag; when it is set, the sender pays two
            // units for each one delivered.
            energyManager.player_stats[id].receive_half = true;
        }
    }
    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player")
        {
            int id = other.gameObject.GetComponent<PlayerMovement>().playerID;
            energyManager.player_stats[id].receiving_open = false;
            energyManager.player_stats[id].receive_half = false;
            Players.Remove(other.gameObject.transform);
        }
    }
}
