/*
 * Places a block's edge pieces at Start. Each of top, bottom, left and right is placed half a unit
 * from the block's center on its own side; when its hole flag is set, it is moved 7 units above
 * the center instead.
 */
using UnityEngine;

public class WhiteGroundScript : MonoBehaviour {
    public Transform player, top, bottom, left, right;
    public LayerMask whatIsPlayer;
    public bool topHole, bottomHole, leftHole, rightHole;
    bool shown;
    void Start () {
		if(!topHole)
        {
            top.transform.position = new Vector2(transform.position.x, transform.position.y + 0.5f);
        }
        if (!bottomHole)
        {
            bottom.transform.position = new Vector2(transform.position.x, transform.position.y - 0.5f);
        }
        if (!leftHole)
        {
            left.transform.position = new Vector2(transform.position.x - 0.5f, transform.position.y);
        }
        if (!rightHole)
        {
            right.transform.position = new Vector2(transform.position.x + 0.5f, transform.position.y);
        }
        if (topHole)
        {
            // A hole piece still exists but sits 7 units above the block, away from its edge; all
            // four hole pieces share that spot.
            top.transform.position = new Vector2(transform.position.x, transform.position.y + 7);
        }
        if (bottomHole)
        {
            bottom.transform.position = new Vector2(transform.position.x, transform.position.y + 7);
        }
        if (leftHole)
        {
            left.transform.position = new Vector2(transform.position.x, transform.position.y + 7);
        }
        if (rightHole)
        {
            right.transform.position = new Vector2(transform.position.x, transform.position.y + 7);
        }
    }
    void FixedUpdate () {
		
	}
}
