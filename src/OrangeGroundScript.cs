/*
 * Makes a platform track the player along its enabled sides, clamped to a range on that side of
 * where it started. Start records the origin. Each FixedUpdate copies the player's x or y when the
 * player is past the origin on an enabled side and limits it to that side's distance; otherwise it
 * returns the platform to the origin on that axis. A distance of 0 disables that side.
 */
using UnityEngine;

public class OrangeGroundScript : MonoBehaviour {
    public float DistanceLeft, DistanceRight, DistanceUp, DistanceDown;
    public Transform player;
    /// <summary>
    /// Origin captured once in Start; all clamps are relative to it, so moving the platform
    /// elsewhere at runtime does not shift its range.
    /// </summary>
    float xPos, yPos;
    void Start()
    {
        xPos = transform.position.x;
        yPos = transform.position.y;
    }
    void FixedUpdate () {
        if (DistanceLeft != 0)
        {
            if (player.transform.position.x < xPos)
            {
                transform.position = new Vector2(player.transform.position.x, transform.position.y);
                // Example: with origin x 10 and DistanceLeft 3, a player at 5 gives x 5, which is
                // clamped to 7.
                if (transform.position.x < xPos-DistanceLeft)
                {
                    transform.position = new Vector2(xPos-DistanceLeft, transform.position.y);
                }
            }
            else
            {
                transform.position = new Vector2(xPos, transform.position.y);
            }
        }
        // Blocks run left, right, down, up; if both sides of one axis are nonzero, the later block
        // writes that axis last in the tick.
        if (DistanceRight != 0)
        {
            if (player.transform.position.x > xPos)
            {
                transform.position = new Vector2(player.transform.position.x, transform.position.y);
                if (transform.position.x > xPos+DistanceRight)
                {
                    transform.position = new Vector2(xPos + DistanceRight, transform.position.y);
                }
            }
            else
            {
                transform.position = new Vector2(xPos, transform.position.y);
            }
        }
        if (DistanceDown != 0)
        {
            if (player.transform.position.y < yPos)
            {
                transform.position = new Vector2(transform.position.x, player.transform.position.y);
                if (transform.position.y < yPos - DistanceDown)
                {
                    transform.position = new Vector2(transform.position.x, yPos - DistanceDown);
                }
            }
            else
            {
                transform.position = new Vector2(transform.position.x, yPos);
            }
        }
        if (DistanceUp != 0)
        {
            if (player.transform.position.y > yPos)
            {
                transform.position = new Vector2(transform.position.x, player.transform.position.y);
                if (transform.position.y > yPos + DistanceUp)
                {
                    transform.position = new Vector2(transform.position.x, yPos + DistanceUp);
                }
            }
            else
            {
                transform.position = new Vector2(transform.position.x, yPos);
            }
        }
    }
}
