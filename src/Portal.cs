using UnityEngine;

/// <summary>
/// While actTeleporter keeps it active, a player entering its trigger is moved to destination.
/// </summary>
public class Portal : MonoBehaviour
{
    public bool isActive;
    public Vector2 destination;

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (isActive && other.gameObject.tag == "Player")
            other.transform.position = destination;
    }
}
