using UnityEngine;

/// <summary>
/// Walks the player left and right by the "Horizontal" axis of its Rewired player, unless
/// movement is locked.
/// </summary>
public class PlayerMovement : MonoBehaviour
{
    public int playerID;
    public Rewired.Player player;
    public float speed = 5f;
    private bool isLocked;

    void Awake()
    {
        player = Rewired.ReInput.players.GetPlayer(playerID);
    }

    void Update()
    {
        if (!isLocked)
            transform.Translate(new Vector2(player.GetAxis("Horizontal") * speed * Time.deltaTime, 0f));
    }

    public void lockMovement(bool locked)
    {
        isLocked = locked;
    }
}
