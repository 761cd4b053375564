/*
 * Ground that fades while the player stands on it and comes back afterwards: each tick timeLeft
 * drops by Speed under the player (floor -10) or recovers by 1 toward 100, and this drives the
 * sprite alpha. Once timeLeft is negative, the ground object is moved 20 units up, and it returns
 * when timeLeft climbs back to 0.
 */
using UnityEngine;

public class GreyGroundBehavior : MonoBehaviour
{
    int timeLeft = 100;
    public LayerMask whatIsPlayer;
    public GameObject ground;
    float xPos, yPos;
    public SpriteRenderer sprite;
    public int Speed;
    private void Start()
    {
        sprite = GetComponent<SpriteRenderer>();
        xPos = ground.transform.position.x;
        yPos = ground.transform.position.y;
    }
    private void FixedUpdate()
    {
        if (Physics2D.OverlapBox(gameObject.transform.position, new Vector2(1.1f, 1.1f), 90, whatIsPlayer))
        {
            timeLeft -= Speed;
            // Example: with Speed 5, timeLeft reaches -5 after 21 ticks; from -10 it takes 10 idle
            // ticks to restore the ground.
            if (timeLeft < -10)
            {
                timeLeft = -10;
            }
        }
        else if (timeLeft < 100)
        {
            timeLeft++;
        }
        sprite.color = new Color(1, 1, 1, timeLeft / 100f);
        if (timeLeft / 100f < 0)
        {
            ground.transform.position = new Vector2(xPos, yPos + 20);
        }
        else
        {
            ground.transform.position = new Vector2(xPos, yPos);
        }
    }
}
