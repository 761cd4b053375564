/*
 * Hidden block that shows while the player overlaps it and stays visible for timeVisible physics
 * ticks after the player leaves.
 */
using UnityEngine;

public class YellowGroundScript : MonoBehaviour
{
    public SpriteRenderer spriteRenderer;
    public LayerMask whatIsPlayer;
    public int timeVisible;
    int timeLeft;
    private void Start()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
        spriteRenderer.enabled = false;
    }
    private void FixedUpdate()
    {
        if (Physics2D.OverlapBox(gameObject.transform.position, new Vector2(1.1f, 1.1f), 90, whatIsPlayer))
        {
            spriteRenderer.enabled = true;
            timeLeft = timeVisible;
        }
        else
        {
            // Example: timeVisible 50 hides the block on the 50th tick after the player leaves;
            // timeLeft keeps falling while hidden.
            timeLeft--;
            if (timeLeft < 1)
            {
                spriteRenderer.enabled = false;
            }
        }
    }
}
