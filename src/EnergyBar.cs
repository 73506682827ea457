/*
 * Shows a player's energy as a row of sprites. Each frame it enables the first current_energy
 * renderers in bars and disables the rest.
 */
using UnityEngine;

public class EnergyBar : MonoBehaviour
{
    private GameObject player;
    public SpriteRenderer[] bars;
    private int id;
    private EnergyManager energyManager;
    
    void Start()
    {
        // This object must be a child of the player, because that player's playerID selects the
        // stats entry.
        player = transform.parent.gameObject;
        id = player.GetComponent<PlayerMovement>().playerID;
        bars = GetComponentsInChildren<SpriteRenderer>();
        energyManager = FindObjectOfType<EnergyManager>();
    }
    void Update()
    {
        UpdateEnergyBar();
    }
    private void UpdateEnergyBar()
    {
        int energy = energyManager.player_stats[id].current_energy;
        // For example, energy 3 with 7 bars enables bars 0 to 2 and disables bars 3 to 6.
        for(int i = 0; i <= energy -1; i++)
        {
            bars[i].enabled = true;
        } 
        for(int i = energy; i < bars.Length; i++)
        {
            bars[i].enabled = false;
        }
    }
}
