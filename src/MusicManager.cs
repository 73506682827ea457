using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MusicManager : MonoBehaviour
{

    public GameObject music;
    public AudioSource[] sources;
    private EnergyManager energyManager;
    // Whether a fade runs for each player, so that only one does at a time.
    private bool[] fading = new bool[2];
    // Start is called before the first frame update
    private void Start()
    {
        energyManager = FindObjectOfType<EnergyManager>();
        sources = music.GetComponentsInChildren<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        UpdateVolumeByEnergy();
    }

    void UpdateVolumeByEnergy()
    {
        // Index i is both the player index and the child AudioSource index, so music needs at
        // least two sources.
        for (int i = 0; i < 2; i++)
        {
            if (fading[i]) continue;
            fading[i] = true;
            // Sharing players fade down and the others fade up, each toward current_energy /
            // max_energy, e.g. 30 / 100 gives 0.3.
            if (energyManager.player_stats[i].sharing_flag > 0) //player is sharing
            {
                StartCoroutine(FadeOut(sources[i], energyManager.player_stats[i], i));
            }
            else //player isn’t sharing
            {
                StartCoroutine(FadeIn(sources[i], energyManager.player_stats[i], i));
            }
        }
    }

    IEnumerator FadeIn(AudioSource source, PlayerStats stats, int i)
    {
        while (source.volume < (float)stats.current_energy / stats.max_energy)
        {
            // Volume moves 0.01 per second, so a full fade from 0 to 1 takes about 100 seconds.
            source.volume += 0.01f;
            yield return new WaitForSeconds(1f);
        }
        fading[i] = false;
    }

    IEnumerator FadeOut(AudioSource source, PlayerStats stats, int i)
    {
        while (source.volume > (float)stats.current_energy / stats.max_energy)
        {
            source.volume -= 0.01f;
            yield return new WaitForSeconds(1f);
        }
        fading[i] = false;
    }
}
