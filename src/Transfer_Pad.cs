/*
 * Lets a player on this pad both send and receive energy by setting both flags on their
 * PlayerStats in EnergyManager; exiting clears both. OnTriggerStay2D sets the flags again on every
 * physics step for the first player in Players, so they stay open while that player remains, even
 * if another pad's exit has cleared them.
 */
using System.Collections.Generic;
using UnityEngine;

public class Transfer_Pad : MonoBehaviour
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
            energyManager.player_stats[id].sending_open = true;
            energyManager.player_stats[id].receiving_open = true;
        }
    }
    private void OnTriggerStay2D(Collider2D other)
    {
        // Stay fires for any collider inside, not just players, but it only acts on Players[0].
        if(Players.Count > 0)
        {
            int id = Players[0].GetComponent<PlayerMovement>().playerID;
            energyManager.player_stats[id].sending_open = true;
            energyManager.player_stats[id].receiving_open = true;
        }
    }
    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player")
        {
            int id = other.gameObject.GetComponent<PlayerMovement>().playerID;
            energyManager.player_stats[id].sending_open = false;
            energyManager.player_stats[id].receiving_open = false;
            // Removing the player lets the next player in the list become Players[0] for the stay
            // refresh.
            Players.Remove(other.gameObject.transform);
        }
    }
}
