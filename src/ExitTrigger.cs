/*
 * Marks a player as ready on the scene's NextLevel when that player enters while this trigger's
 * flag for them is set, then asks NextLevel to check readiness. Leaving clears that player's flag,
 * so entering again no longer marks them ready.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ExitTrigger : MonoBehaviour
{
    private NextLevel next;
    public bool playerOneTrigger;
    public bool playerTwoTrigger;
    void Start()
    {
        next = FindObjectOfType<NextLevel>();        
    }
    private void OnTriggerEnter2D(Collider2D other)
    {
        // Every collider that enters must carry PlayerMovement. NextCheck runs on every entry,
        // whether or not a ready flag was set.
        if (other.gameObject.GetComponent<PlayerMovement>().playerID == 0 && playerOneTrigger)
        {
            next.pOneReady = true;
        }
        else if (other.gameObject.GetComponent<PlayerMovement>().playerID == 1 && playerTwoTrigger)
        {
            next.pTwoReady = true;
        }
        next.NextCheck();
    }
    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.GetComponent<PlayerMovement>().playerID == 0)
        {
            playerOneTrigger = false;
        }
        else if (other.gameObject.GetComponent<PlayerMovement>().playerID == 1)
        {
            playerTwoTrigger = false;
        }
    }
}
