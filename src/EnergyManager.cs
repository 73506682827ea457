/*
 * Holds the energy of two players and moves energy between them. Start finds the Player-tagged
 * objects, orders them by playerID so that Players[i] matches player_stats[i], and builds each
 * PlayerStats from current_energies[i], passing 7 as the second argument. TransferEnergy,
 * AddEnergy and ReduceEnergy check the pad flags and limits, then start coroutines that change
 * current_energy. Transfers credit the receiver only after a 0.21 s delay, and incoming counts the
 * units still in flight so capacity checks include them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class EnergyManager : MonoBehaviour
{
    GameObject[] Players;
    public PlayerStats[] player_stats;
    /// <summary>
    /// These starting energies are set in the Inspector and need at least two entries.
    /// </summary>
    public int[] current_energies;
    // Units sent to each player that have not arrived yet.
    private int[] incoming = new int[2];
    
    // Start is called before the first frame update
    void Start()
    {
        Players = GameObject.FindGameObjectsWithTag("Player");
        // This assumes exactly two Player-tagged objects. The swap puts the lower playerID at
        // index 0.
        if(Players[0].GetComponent<PlayerMovement>().playerID > Players[1].GetComponent<PlayerMovement>().playerID)
        {
            GameObject temp = Players[0];
            Players[0] = Players[1];
            Players[1] = temp;
        }
        player_stats = new PlayerStats[2];
        for (int i = 0; i < 2; i++) {
            player_stats[i] = new PlayerStats(current_energies[i], 7);
        }
    }
    void Update()
    {
        if(Input.GetKeyDown(KeyCode.E))
        {
            // Debug key that logs player 0's energy.
            Debug.Log(CheckEnergy(0));
        }    
    }
    //return -1 as player does not have enough energy (< 2)
    //return 0 as transfer is successful
    //return 1 as the other player does not have space for any more energy
    //return -2 as current player does not have sending_open / other player does not have receiving_open on
    public int TransferEnergy(int _from_id, int _to_id)
    {
        // Both flags are set by pads the players stand on: the sender needs sending_open and the
        // receiver needs receiving_open.
        if(player_stats[_from_id].sending_open && player_stats[_to_id].receiving_open)
        {
            // The sender needs at least 2 units, so it keeps at least one after sending.
            if(player_stats[_from_id].current_energy < 2){
                AudioSource source = Players[_from_id].GetComponentInChildren<AudioSource>();
                source.PlayOneShot((AudioClip)Resources.Load("SFX/CantTransfer_v1"));
                return -1;
            } else if(player_stats[_to_id].current_energy + incoming[_to_id] == player_stats[_to_id].max_energy){
                AudioSource source = Players[_from_id].GetComponentInChildren<AudioSource>();
                source.PlayOneShot((AudioClip)Resources.Load("SFX/CantTransfer_v1"));
                return 1;
            }
            else if(player_stats[_from_id].current_energy > 0 && player_stats[_to_id].current_energy < player_stats[_to_id].max_energy)
            {
                if (player_stats[_to_id].receive_half)
                {
                    // At half rate, the sender pays two units for one delivered and needs more
                    // than 3. With 3 or less, no transfer starts and -1 is returned.
                    if(player_stats[_from_id].current_energy > 3) 
                        StartCoroutine(DelayedTransferHalf(_from_id,_to_id));
                    else
                        return -1;
                } else
                {
                    StartCoroutine(DelayedTransfer(_from_id, _to_id));
                }
                // StartCoroutine runs the coroutine up to its first yield, so this log already
                // shows the sender's reduced energy but not yet the receiver's gain.
                for(int i = 0; i < 2; i++)
                {
                    Debug.Log("Player " + (i+1) + ": " + player_stats[i].current_energy);
                }
                return 0;
            }
        }
        // This -2 is also returned when the flags are open but no earlier branch applies.
        return -2;
    }
    IEnumerator DelayedTransfer(int _from_id, int _to_id)
    {
        // The sender pays at once and the unit is counted in incoming. After 0.21 s the unit is
        // credited to the receiver. sharing_flag is -1 during the transfer and 1 after it.
        player_stats[_from_id].current_energy = player_stats[_from_id].current_energy - 1;
        player_stats[_from_id].sharing_flag = -1;
        incoming[_to_id]++;
        AudioSource source1 = Players[_from_id].GetComponentInChildren<AudioSource>();
        source1.PlayOneShot((AudioClip)Resources.Load("SFX/InCharge_EnergyLoss_v1"));
        yield return new WaitForSeconds(0.21f);
        incoming[_to_id]--;
        player_stats[_to_id].current_energy = player_stats[_to_id].current_energy + 1;
        player_stats[_from_id].sharing_flag = 1;
        AudioSource source2 = Players[_from_id].GetComponentInChildren<AudioSource>();
        source2.PlayOneShot((AudioClip)Resources.Load("SFX/InCharge_EnergyReceive_v1"));
    }
    IEnumerator DelayedTransferHalf(int _from_id, int _to_id)
    {
        // At half rate, two units are taken 0.21 s apart and one is credited 0.21 s later, so the
        // whole transfer takes 0.42 s.
        player_stats[_from_id].current_energy = player_stats[_from_id].current_energy - 1;
        player_stats[_from_id].sharing_flag = -1;
        incoming[_to_id]++;
        AudioSource source1 = Players[_from_id].GetComponentInChildren<AudioSource>();
        source1.PlayOneShot((AudioClip)Resources.Load("SFX/InCharge_EnergyLoss_v1"));
        yield return new WaitForSeconds(0.21f);
        player_stats[_from_id].current_energy = player_stats[_from_id].current_energy - 1;
        source1.PlayOneShot((AudioClip)Resources.Load("SFX/InCharge_EnergyLoss_v1"));
        yield return new WaitForSeconds(0.21f);
        incoming[_to_id]--;
        player_stats[_to_id].current_energy = player_stats[_to_id].current_energy + 1;
        player_stats[_from_id].sharing_flag = 1;
        AudioSource source2 = Players[_from_id].GetComponentInChildren<AudioSource>();
        source2.PlayOneShot((AudioClip)Resources.Load("SFX/InCharge_EnergyReceive_v1"));
    }
    public int CheckEnergy(int _id)
    {
        return player_stats[_id].current_energy;
    }
    public int AddEnergy(int _to_id)
    {
        // Returns 1 when current plus incoming equals the maximum, 0 when a unit is added, and -2
        // otherwise.
        if(player_stats[_to_id].current_energy + incoming[_to_id] == player_stats[_to_id].max_energy)
        {
            return 1;
        }
        if(player_stats[_to_id].current_energy < player_stats[_to_id].max_energy)
        {
            // DelayedAdd adds the unit before its first yield, so the change happens inside this
            // call and the log shows the new value.
            StartCoroutine(DelayedAdd(_to_id));
            Debug.Log("Player " + player_stats[_to_id].current_energy);
            return 0;
        }
        return -2;
    }
    IEnumerator DelayedAdd(int _to_id)
    {
        player_stats[_to_id].current_energy = player_stats[_to_id].current_energy + 1;
        yield return new WaitForSeconds(0.21f);
    }
    /// <summary>
    /// Returns -1 when empty and 0 when a unit is taken.
    /// </summary>
    public int ReduceEnergy(int _from_id)
    {
        if(player_stats[_from_id].current_energy < 1)
        {
            return -1;
        }
        // With the empty case handled above, -2 is reached only when energy is above max_energy.
        if (player_stats[_from_id].current_energy <= player_stats[_from_id].max_energy)
        {
            // As with DelayedAdd, the unit is taken before the first yield, so the log already
            // shows the reduced value.
            StartCoroutine(DelayedReduce(_from_id));
            Debug.Log("Player " + player_stats[_from_id].current_energy);
            return 0;
        }
        return -2;
    }
    IEnumerator DelayedReduce(int _from_id)
    {
        player_stats[_from_id].current_energy = player_stats[_from_id].current_energy - 1;
        yield return new WaitForSeconds(0.21f);
    }
}
