using UnityEngine;
using DG.Tweening;
/// <summary>
/// Tweens once to end_position after MoveThis. In infinite mode it alternates between start and
/// end.
/// </summary>
public class Moving_Platforms : MonoBehaviour
{
    [SerializeField]
    private Vector2 start_position;
    [SerializeField]
    public Vector2 end_position;
    [SerializeField]
    public bool isMoving = false;
    [SerializeField]
    private bool isInfinite;
    private AudioSource audioSource;

    float start_time;
    private int direction = 1;
    [SerializeField]
    public float total_move_time = 2.0f;
    void Start()
    {
        audioSource = GetComponent<AudioSource>();
    }
    // Update is called once per frame
    void Update()
    {
        if (isInfinite)
        {
            // check which position the platform is at, and move it

            if (direction < 0)
            {
                // In infinite mode, a negative direction snaps the platform back to start for that
                // half-period. A positive one tweens toward end.
                transform.position = start_position;
            }
            else
            {
                // One tween at a time: it lands on end as this half ends.
                if (!DOTween.IsTweening(transform)) transform.DOMove(end_position, total_move_time);
                
            }

            // check how much time has passed
            var elapsed = Time.time - start_time;


            // Each half lasts total_move_time: with 2 s, the direction flips every 2 s.
            if (elapsed > total_move_time)
            {
                // time to flip the sign
                direction = direction * -1;
                start_time = Time.time;
            }
        }
        else if (isMoving == true) {
            // was told to move, one tween at a time
            if (!DOTween.IsTweening(transform)) transform.DOMove(end_position, total_move_time);
            audioSource.volume = 0.5f;
            
            // Vector2 == compares approximately. Movement stops and the sound mutes only on
            // arrival.
            if (end_position == new Vector2(transform.position.x, transform.position.y)) {
                audioSource.volume = 0.0f;
                isMoving = false;
            }
        }
        
    }

    public void MoveThis() {
        // see what flag is set
        if (isMoving == false)
        {
            // move the platform
            isMoving = true;
        }
    }

    public void SetInfiniteOn() {
        // turn on the clocks
        isInfinite = true;
        isMoving = true;
        start_time = Time.time;
    }

    public void SetInfiniteOff() {
        isInfinite = false;
        // isMoving stays true, so after infinite mode ends the platform finishes its move to
        // end_position.
        isMoving = true;
        start_time = Time.time;
    }

    private void OnCollisionEnter2D(Collision2D other)
    {
        if (other.gameObject.tag == "Player")
        {
            // Parenting carries the player with the platform. It is undone when contact ends.
            other.transform.parent = gameObject.transform;
        }
    }
    private void OnCollisionExit2D(Collision2D other)
    {
        if (other.gameObject.tag == "Player")
        {
            other.transform.parent = null;
        }
    }
}
