/*
 * Loads the next scene in build order when NextCheck finds both players' ready flags set.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class NextLevel : MonoBehaviour
{
    public bool pOneReady = false, pTwoReady = false;

    public void NextCheck()
    {
        if (pOneReady && pTwoReady)
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
    }
}
