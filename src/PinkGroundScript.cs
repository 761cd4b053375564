/*
 * Moves a platform opposite to the player. It rests at origin minus DistanceLeft (or plus
 * DistanceRight, and likewise vertically). As the player crosses past the origin on that side, the
 * platform slides back toward the origin by the same distance the player has gone, stopping at the
 * origin. Start records the origin, and a distance of 0 disables that side.
 */
using UnityEngine;

public class PinkGroundScript : MonoBehaviour
{
    public float DistanceLeft, DistanceRight, DistanceUp, DistanceDown;
    public Transform player;
    float xPos, yPos;
    void Start()
    {
        xPos = transform.position.x;
        yPos = transform.position.y;
    }
    void FixedUpdate()
    {
        if (DistanceLeft != 0)
        {
            if (player.transform.position.x < xPos)
            {
                // Example: with origin x 10 and DistanceLeft 4, a player at 8 gives 8; a player at
                // 5 gives 11, which is clamped to 10.
                transform.position = new Vector2(xPos - DistanceLeft + (xPos - player.transform.position.x), transform.position.y);
                if (transform.position.x > xPos)
                {
                    transform.position = new Vector2(xPos, transform.position.y);
                }
            }
            else
            {
                // While the player is on or right of the origin, the platform stays at its full
                // offset.
                transform.position = new Vector2(xPos - DistanceLeft, transform.position.y);
            }
        }
        if (DistanceRight != 0)
        {
            if (player.transform.position.x > xPos)
            {
                transform.position = new Vector2(xPos + DistanceRight - (player.transform.position.x - xPos), transform.position.y);
                if (transform.position.x < xPos)
                {
                    transform.position = new Vector2(xPos, transform.position.y);
                }
            }
            else
            {
                transform.position = new Vector2(xPos + DistanceRight, transform.position.y);
            }
        }
        // Vertical blocks follow the same mirror rule on y; as with x, where both sides of an axis
        // are nonzero, the later block's write stands.
        if (DistanceDown != 0)
        {
            if (player.transform.position.y < yPos)
            {
                transform.position = new Vector2(transform.position.x, yPos - DistanceDown + (yPos - player.transform.position.y));
                if (transform.position.y > yPos)
                {
                    transform.position = new Vector2(transform.position.x, yPos);
                }
            }
            else
            {
                transform.position = new Vector2(transform.position.x, yPos - DistanceDown);
            }
        }
        if (DistanceUp != 0)
        {
            if (player.transform.position.y > yPos)
            {
                transform.position = new Vector2(transform.position.x, yPos + DistanceUp - (player.transform.position.y - yPos));
                if (transform.position.y < yPos)
                {
                    transform.position = new Vector2(transform.position.x, yPos);
                }
            }
            else
            {
                transform.position = new Vector2(transform.position.x, yPos + DistanceUp);
            }
        }
    }
}
