using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Reloads the level once both players hold Reset. PlayerController sets the flags.
/// </summary>
public class Resetter : MonoBehaviour
{
    public bool oneReady, twoReady;

    public void Check()
    {
        if (oneReady && twoReady)
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }
}
