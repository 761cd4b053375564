/*
 * Drives a rolling ball character through its own velocity fields speedx and speedy, stepping once
 * per FixedUpdate. Each tick it probes eight boxes around the ball and turns the hits into wall,
 * roof and ground states that adjust the speeds. It then applies green and purple ground effects,
 * reads W/A/S/D, and moves the ball along its velocity without entering ground. Holding Space and
 * M instead moves it directly with the arrow keys and skips that pipeline. chargeTime, onGround
 * and the wall flags are read by ChargeTimeScript, and ResetPlayer is called by KillPlayer and
 * after a long fall.
 */
using UnityEngine;

public class PlayerControl : MonoBehaviour
{
    public float moveSpeed;
    public float jumpHeight;
    public float speedx;
    /// <summary>
    /// Horizontal speed kept for spin while airborne; it decays 10% per tick in the air and is
    /// nudged by A and D.
    /// </summary>
    float lastSpeedx;
    public float speedy;
    public Transform player, player2, inGameCamera;
    /// <summary>
    /// Eight probe points around the ball, plus four clipping markers that UpdatePosition places
    /// along the next step.
    /// </summary>
    public Transform bottom, bottomRight, right, topRight, top, topLeft, left, bottomLeft, clipping1, clipping2, clipping3, clipping4;
    bool bottomCollide, bottomRightCollide, rightCollide, topRightCollide, topCollide, topLeftCollide, leftCollide, bottomLeftCollide;
    public float groundCheckRadius;
    public LayerMask whatIsGround;
    public LayerMask whatIsGreenGround;
    public LayerMask whatIsPurpleGround;
    public LayerMask whatIsRedGround;
    public LayerMask whatIsGreyGround;
    bool canDoubleJump;
    public bool onGround;
    public bool onLeftWall;
    public bool onRightWall;
    bool onRoof;
    float zRotation;
    bool wPressed;
    /// <summary>
    /// Ground charge built by holding S: 0 to 150 in steps of 5, released as upward speed.
    /// </summary>
    public int chargeTime;
    /// <summary>
    /// Consecutive falling ticks without bottom contact; reaching 7 drops onGround and reaching 100
    /// respawns the player.
    /// </summary>
    int timeInAir;
    public GameObject CurrentCheckpoint;
    void Start()
    {
        chargeTime = 0;

    }
    void FixedUpdate()
    {
        if(Input.GetKey(KeyCode.Space)&& Input.GetKey(KeyCode.M))
        {
            if (Input.GetKey(KeyCode.UpArrow))
            {
                transform.position = new Vector2(transform.position.x, transform.position.y + 0.25f);
            }
            if (Input.GetKey(KeyCode.DownArrow))
            {
                transform.position = new Vector2(transform.position.x, transform.position.y - 0.25f);
            }
            if (Input.GetKey(KeyCode.LeftArrow))
            {
                transform.position = new Vector2(transform.position.x - 0.25f, transform.position.y);
            }
            if (Input.GetKey(KeyCode.RightArrow))
            {
                transform.position = new Vector2(transform.position.x + 0.25f, transform.position.y);
            }

        }
        else
        {
            // Order matters: contacts must be read before SpecialFloors and UpdatePosition use the
            // flags and speeds they set.
            CheckAllCollisions();
            HowContactIsMade();
            SpecialFloors();
            UpdatePosition();
        }
        if (onGround)
        {
            // Spin in degrees: speedx 0.2 adds 30 degrees per tick, and the wrap keeps zRotation
            // within about plus or minus 360.
            zRotation += speedx*150;
            lastSpeedx = speedx;
            if (zRotation > 360)
            {
                zRotation -= 360;
            }
            if (zRotation < -360)
            {
                zRotation += 360;
            }
        }
        else
        {
            zRotation += lastSpeedx * 150;
            // Example: 0.2 becomes 0.18, then 0.162, so the spin slows in the air.
            lastSpeedx -= lastSpeedx/10;
        }
        // Negated so that rolling right turns the sprites clockwise.
        player.transform.eulerAngles = Vector3.forward * -zRotation;
        player2.transform.eulerAngles = Vector3.forward * -zRotation;
    }
    private void Awake()
    {
        // vSync must be off for targetFrameRate to take effect; physics still steps on the fixed
        // timestep.
        QualitySettings.vSyncCount = 0;
        Application.targetFrameRate = 400;
    }
    public void CheckAllCollisions()
    {
        // Side boxes are longer along their face; every probe tests only whatIsGround, so special
        // layers count as ground only if that mask includes them.
        bottomCollide = Physics2D.OverlapBox(bottom.transform.position, new Vector2(0.25f, 0.2f), 90, whatIsGround);
        bottomRightCollide = Physics2D.OverlapBox(bottomRight.position, new Vector2(0.2f, 0.2f), 90, whatIsGround);
        rightCollide = Physics2D.OverlapBox(right.position, new Vector2(0.2f, 0.25f), 90, whatIsGround);
        topRightCollide = Physics2D.OverlapBox(topRight.position, new Vector2(0.2f, 0.2f), 90, whatIsGround);
        topCollide = Physics2D.OverlapBox(top.position, new Vector2(0.25f, 0.2f), 90, whatIsGround);
        topLeftCollide = Physics2D.OverlapBox(topLeft.position, new Vector2(0.2f, 0.2f), 90, whatIsGround);
        leftCollide = Physics2D.OverlapBox(left.position, new Vector2(0.2f, 0.25f), 90, whatIsGround);
        bottomLeftCollide = Physics2D.OverlapBox(bottomLeft.position, new Vector2(0.2f, 0.2f), 90, whatIsGround);
    }
    public void HowContactIsMade()
    {
        // A side probe, or a corner probe while neither top nor bottom touches, counts as a wall;
        // speedx is zeroed only on the first tick of contact.
        if ((topRightCollide && !bottomCollide && !topCollide) || rightCollide || (bottomRightCollide && !bottomCollide && !topCollide))
        {
            if (!onRightWall)
            {
                speedx = 0;
            }
            onRightWall = true;
        }
        else
        {
            onRightWall = false;
        }
        if ((topLeftCollide && !bottomCollide && !topCollide) || leftCollide || (bottomLeftCollide && !bottomCollide && !topCollide))
        {
            if (!onLeftWall)
            {
                speedx = 0;
            }
            onLeftWall = true;
        }
        else
        {
            onLeftWall = false;
        }

        if ((topLeftCollide && !rightCollide && !leftCollide) || topCollide || (topRightCollide && !rightCollide && !leftCollide))
        {
            if (topLeftCollide && !rightCollide && !leftCollide)
            {
                // A roof corner hit turns vertical speed into sideways speed: speedy 0.2 gives
                // speedx 0.25 and speedy 0.08.
                speedx = speedy+0.05f;
                speedy /= 2.5f;
            }
            if (topRightCollide && !rightCollide && !leftCollide)
            {
                speedx = -speedy - 0.05f;
                speedy /= 2.5f;
            }
            if (topCollide && !onRoof)
            {
                speedy = 0;
            }
            onRoof = true;
        }
        else
        {
            onRoof = false;
        }
        if ((bottomLeftCollide && !rightCollide && !leftCollide) || bottomCollide || (bottomRightCollide && !rightCollide && !leftCollide))
        {
            if (bottomLeftCollide && !rightCollide && !leftCollide)
            {
                // Halving comes before deflecting: speedy -0.2 becomes -0.1 and speedx becomes
                // 0.15, pushing the ball away from that corner.
                speedy /= 2f;
                speedx = -speedy + 0.05f;
            }
            if (bottomRightCollide && !rightCollide && !leftCollide)
            {
                speedy /= 2f;
                speedx = speedy - 0.05f;
            }
            if(bottomCollide && !onGround)
            {
                speedy = 0;
            }
            onGround = true;
            // Being within 0.38 of green ground does not restore the double jump.
            if(!Physics2D.OverlapCircle(transform.position, 0.38f, whatIsGreenGround))
            {
                canDoubleJump = true;
            }
            timeInAir = 0;
        }
        else
        {
            // Counts only while falling, so walking off a ledge leaves onGround set for the first
            // 6 falling ticks.
            if(speedy < 0)
            {
                timeInAir++;
            }
            if(timeInAir == 7)
            {
                onGround = false;
            }
            // Charge is lost on any tick in which no bottom probe hits.
            chargeTime = 0;
            if(timeInAir == 100)
            {
                ResetPlayer();
            }
            // Gravity of 0.01 per tick, with fall speed capped at -0.3.
            speedy -= 0.01f;
            if (speedy < -0.3f)
            {
                speedy = -0.3f;
            }
        }
    }
    public void UpdatePosition()
    {
        if (Input.GetKey(KeyCode.W))
        {
            // No jump while overlapping red ground or while a charge is held.
            if (!Physics2D.OverlapCircle(transform.position, 0.375f, whatIsRedGround))
            {
                if (chargeTime == 0)
                {
                    // The wider bottom box lets a jump start just above the ground even after
                    // onGround has cleared.
                    if (onGround || Physics2D.OverlapBox(bottom.transform.position, new Vector2(0.3f, 0.25f), 90, whatIsGround))
                    {
                        speedy += jumpHeight;
                        wPressed = true;
                        onGround = false;
                    }
                    else if (onLeftWall && !wPressed)
                    {
                        // Wall jump: half height and thrown 0.2 away from the wall; unlike the
                        // ground jump, it needs W released since the last jump.
                        speedy += jumpHeight/2;
                        speedx = 0.2f;
                        wPressed = true;
                        timeInAir = 0;
                    }
                    else if (onRightWall && !wPressed)
                    {
                        speedy += jumpHeight/2;
                        speedx = -0.2f;
                        wPressed = true;
                        timeInAir = 0;
                    }
                    else if (!wPressed && canDoubleJump)
                    {
                        // canDoubleJump comes back only on ground contact without green ground
                        // nearby.
                        speedy += jumpHeight;
                        canDoubleJump = false;
                        timeInAir = 0;
                    }
                }
            }
        }
        if (Input.GetKey(KeyCode.W))
        {
            // Holding W softens gravity: it adds 0.0025 while rising and 0.00125 while falling,
            // and leaves a speedy of exactly 0 alone.
            if(speedy > 0)
            {
                speedy += 0.0025f;
            }
            else if(speedy!= 0)
            {
                speedy += 0.00125f;
            }
        }
        else
        {
            wPressed = false;
        }
        if (Input.GetKey(KeyCode.S))
        {
            // Charges only on the ground: 30 ticks reach the 150 cap.
            if (chargeTime < 150)
            {
                if (onGround)
                {
                    chargeTime += 5;
                }
            }
            // Holding S pulls the ball down, harder while falling.
            if(speedy > 0)
            {
                speedy -= 0.00125f;
            }
            else if(speedy != 0)
            {
                speedy -= 0.0025f;
            }
        }
        else
        {
            if (chargeTime > 0)
            {
                // Release launches upward: a full 150 charge gives speedy 0.3, replacing the
                // current vertical speed.
                speedy = chargeTime / 500f;
            }
            chargeTime = 0;
        }
        if (Input.GetKey(KeyCode.D))
        {
            // Blocked only when both the wall flag and the side probe are set, so a wall found
            // only by a corner probe still lets the ball press in.
            if (!onRightWall || !rightCollide)
            {
                if (chargeTime > 0)
                {
                    // While charging, chargeTime is at least 5 so the integer division never
                    // divides by zero; the ball moves its own way, slower as the charge grows.
                    speedx += moveSpeed /(chargeTime/5);
                }
                else
                {
                    speedx += moveSpeed;
                }
                // lastSpeedx is nudged so airborne spin reacts to input.
                lastSpeedx += 0.001f;
                if(speedx > 0.2f)
                {
                    speedx = 0.2f;
                }
            }
        }
        if (Input.GetKey(KeyCode.A))
        {
            if (!onLeftWall || !leftCollide)
            {
                if (chargeTime > 0)
                {
                    // Integer division: chargeTime 50 divides moveSpeed by 10.
                    speedx -= moveSpeed / (chargeTime / 5);
                }
                else
                {
                    speedx -= moveSpeed;
                }
                lastSpeedx -= 0.001f;
                if (speedx < -0.2f)
                {
                    speedx = -0.2f;
                }
            }
        }
        // Friction of moveSpeed/2 toward zero, never crossing it; skipped only while A and D are
        // both held.
        if (!Input.GetKey(KeyCode.A) || !Input.GetKey(KeyCode.D))
        {
            if (speedx > 0)
            {
                speedx -= moveSpeed / 2;
                if (speedx < 0)
                {
                    speedx = 0;
                }
            }
            else if (speedx < 0)
            {
                speedx += moveSpeed / 2;
                if (speedx > 0)
                {
                    speedx = 0;
                }
            }
        }
        // Markers sit at 25, 50, 75 and 100 percent of this tick's step; for example, speedx 0.2
        // puts clipping2 0.1 to the right.
        clipping1.transform.position = new Vector2(gameObject.transform.position.x + speedx * 0.25f, gameObject.transform.position.y + speedy * 0.25f);
        clipping2.transform.position = new Vector2(gameObject.transform.position.x + speedx * 0.5f, gameObject.transform.position.y + speedy * 0.5f);
        clipping3.transform.position = new Vector2(gameObject.transform.position.x + speedx * 0.75f, gameObject.transform.position.y + speedy * 0.75f);
        clipping4.transform.position = new Vector2(gameObject.transform.position.x + speedx, gameObject.transform.position.y + speedy);
        // Moves to the farthest marker whose 0.36 circle is clear of ground; clipping1 is used
        // without a check of its own.
        if (!Physics2D.OverlapCircle(clipping4.position, 0.36f, whatIsGround))
        {
            transform.position = clipping4.transform.position;
        }
        else if (!Physics2D.OverlapCircle(clipping3.position, 0.36f, whatIsGround))
        {
            transform.position = clipping3.transform.position;
        }
        else if (!Physics2D.OverlapCircle(clipping2.position, 0.36f, whatIsGround))
        {
            transform.position = clipping2.transform.position;
        }
        else
        {
            transform.position = clipping1.transform.position;
        }
    }
    public void SpecialFloors()
    {
        // Bounce speed is 0.3 away from the touching surface, checking ground first, then left
        // wall, right wall and roof.
        if(Physics2D.OverlapCircle(transform.position, 0.375f, whatIsGreenGround))
        {
            if (onGround || onLeftWall || onRightWall || onRoof)
            {
                if (onGround)
                {
                    speedy = 0.3f;
                    onGround = false;
                }
                else if (onLeftWall)
                {
                    speedx = 0.3f;
                    onLeftWall = false;
                }
                else if (onRightWall)
                {
                    speedx = -0.3f;
                    onRightWall = false;
                }
                else if (onRoof)
                {
                    speedy = -0.3f;
                    onRoof = false;
                }
                onGround = false;
                // Moves a quarter of the new step at once, in addition to UpdatePosition's move
                // this tick.
                clipping1.transform.position = new Vector2(gameObject.transform.position.x + speedx * 0.25f, gameObject.transform.position.y + speedy * 0.25f);
                transform.position = clipping1.transform.position;
            }
        }
        // The radius grows with speed so purple ground cancels the double jump before the ball
        // reaches it: speed (0.3, 0.4) checks a radius of 0.875.
        if (Physics2D.OverlapCircle(transform.position, Mathf.Sqrt(speedx * speedx + speedy * speedy) + 0.375f, whatIsPurpleGround))
        {
            canDoubleJump = false;
        }
    }
    public void ResetPlayer()
    {
        // CurrentCheckpoint must already be assigned, by a Checkpoint trigger or in the inspector;
        // charge and timeInAir are left as they are.
        transform.position = CurrentCheckpoint.transform.position;
        speedy = 0;
        speedx = 0;
    }
}
