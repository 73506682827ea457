/*
 * Raises this object to endPos while a player with energy above limitor stands in its trigger, and
 * lowers it to its starting height after a player leaves. The trigger callbacks only set isUsed.
 * Update starts at most one DOTween move at a time and sets or clears isRaised when the exact
 * target height is reached. Players touching the collider are parented to it so they ride along.
 */
using UnityEngine;
using DG.Tweening;

public class Elevator : MonoBehaviour
{
    private bool isUsed;
    private bool isRaised;
    public int limitor;

    private float startPos;
    public float endPos;
    public float dur;
     
    private EnergyManager em;
    void Start()
    {
        em = FindObjectOfType<EnergyManager>();
        startPos = transform.position.y;
    }
    private void OnTriggerStay2D(Collider2D other)
    {
        // Once the elevator is raised, this no longer sets isUsed, but isUsed stays true until a
        // player exits.
        if (other.gameObject.tag == "Player" && em.CheckEnergy(other.GetComponent<PlayerMovement>().playerID) > limitor && isRaised == false)
        {
            isUsed = true;
        }
    }
    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player")
        {
            // Any player leaving clears isUsed, even if another player is still inside.
            isUsed = false;
        }
    }
    void Update()
    {
        if (isUsed == true && isRaised == false)
        {
            // One tween at a time: it lands exactly on endPos.
            if (!DOTween.IsTweening(transform)) transform.DOMoveY(endPos, dur);
            if (transform.position.y == endPos)
            {
                isRaised = true;
            }
        }
        else if(isUsed == false)
        {
            // The tweening check lets a rising tween finish before the downward move starts.
            if (transform.position.y != startPos && !DOTween.IsTweening(transform))
            {
                transform.DOMoveY(startPos, dur);
            }
            if (transform.position.y == startPos)
            {
                isRaised = false;
            }
        }
    }
    private void OnCollisionEnter2D(Collision2D other)
    {
        if (other.gameObject.tag == "Player")
        {
            other.transform.parent = gameObject.transform;
        }
    }
    private void OnCollisionExit2D(Collision2D other)
    {
        if(other.gameObject.tag == "Player")
        {
            other.transform.parent = null;
        }
    }
}
