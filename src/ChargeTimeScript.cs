/*
 * Shows a charge indicator sprite that follows PlayerControl.chargeTime on each physics tick,
 * picking one of four sprites by charge level and hiding it at zero. Clinging to a wall while off
 * the ground overrides the charge display with the one-charge sprite, rotated 270 or 90 degrees.
 * It also places playerSprite either 7 units above this object or directly on it.
 */
using UnityEngine;

public class ChargeTimeScript : MonoBehaviour
{
    public PlayerControl playerControl;
    public SpriteRenderer spriteRenderer;
    public Sprite noCharge;
    public Sprite oneCharge;
    public Sprite halfCharge;
    public Sprite fullCharge;
    public Transform playerSprite;
    private void Start()
    {
        playerControl = FindObjectOfType<PlayerControl>();
        spriteRenderer = GetComponent<SpriteRenderer>();
    }
    private void FixedUpdate()
    {
        spriteRenderer.enabled = true;
        // Default placement; only the zero-charge branch below moves playerSprite back down onto
        // this object.
        playerSprite.transform.position = new Vector2(transform.position.x, transform.position.y + 7);

        // 150 is the cap UpdatePosition charges to in steps of 5, so 76 to 149 shows halfCharge
        // and 1 to 75 shows oneCharge.
        if (playerControl.chargeTime == 150)
        {
            spriteRenderer.sprite = fullCharge;
            transform.eulerAngles = Vector3.forward * 0;
        }
        else if (playerControl.chargeTime > 75)
        {
            spriteRenderer.sprite = halfCharge;
            transform.eulerAngles = Vector3.forward*0;
        }    
        else if (playerControl.chargeTime > 0)
        {
            spriteRenderer.sprite = oneCharge;
            transform.eulerAngles = Vector3.forward * 0;
        }
        else if (playerControl.chargeTime == 0)
        {
            spriteRenderer.sprite = noCharge;
            spriteRenderer.enabled = false;
            playerSprite.transform.position = new Vector2(transform.position.x, transform.position.y);
        }

        // Runs after the charge checks, so wall contact wins over any charge sprite and re-enables
        // the renderer even at zero charge.
        if (playerControl.onLeftWall && !playerControl.onGround)
        {
            spriteRenderer.sprite = oneCharge;
            transform.eulerAngles = Vector3.forward * 270;
            spriteRenderer.enabled = true;
            playerSprite.transform.position = new Vector2(transform.position.x, transform.position.y+7);
        }
        if (playerControl.onRightWall && !playerControl.onGround)
        {
            spriteRenderer.sprite = oneCharge;
            transform.eulerAngles = Vector3.forward * 90;
            spriteRenderer.enabled = true;
            playerSprite.transform.position = new Vector2(transform.position.x, transform.position.y+7);
        }
    }
}
