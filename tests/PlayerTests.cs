/*
 * Drives the ball on the example's level through Level.Run with held keys, then checks its speeds,
 * position, flags and charge indicator after a set number of fixed steps. Each test builds a fresh
 * level with Level.Build or At. Most tests run one step with no keys first, so the engine loop
 * sends Awake and Start and the ball settles before any key counts. The tests share one static
 * level, which is why the assembly runs them one at a time.
 */
using UnityEngine;
using Xunit;

// The tests share the engine's one level, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The ball's own moves, run on the example's level with held keys.</summary>
public class PlayerTests
{
    /// <summary>The example's level with the player moved to a place, as the free-move keys would.</summary>
    internal static Level At(float x, float y)
    {
        var level = Level.Build();
        // Only the body is moved; its children follow because their positions are relative to it.
        level.control.transform.position = new Vector2(x, y);
        return level;
    }

    [Fact]
    public void HoldingDRollsRightUpToTheCapAndTurnsTheBall()
    {
        var level = Level.Build();
        // Twenty steps let the ball fall from 2.23 onto the first checkpoint before the key is
        // pressed.
        level.Run(20);
        level.Run(1, KeyCode.D);
        // One held step of D gives 0.005, and the loop below shows the speed climbing to 0.195
        // over sixty steps without ever passing 0.2.
        Assert.Equal(0.005f, level.control.speedx, 4);
        for (int i = 0; i < 59; i++)
        {
            level.Run(1, KeyCode.D);
            Assert.True(level.control.speedx <= 0.2f);
        }
        Assert.Equal(0.195f, level.control.speedx, 4);
        Assert.True(level.control.transform.position.x > 7);
        Assert.NotEqual(0, level.control.player.eulerAngles.z);
        Assert.NotEqual(0, level.control.player2.eulerAngles.z);
    }

    [Fact]
    public void PushingIntoATouchedWallDoesNothing()
    {
        // The wall's tiles sit at x 24, so a ball at 23 already touches the wall, and holding D
        // must leave x unchanged.
        var level = At(23, Level.Rest);
        level.Run(1);
        level.Run(10, KeyCode.D);
        Assert.True(level.control.onRightWall);
        Assert.Equal(23, level.control.transform.position.x, 3);
    }

    [Fact]
    public void WJumpsFromTheGround()
    {
        var level = At(0, Level.Rest);
        level.Run(1);
        level.Run(1, KeyCode.W);
        Assert.Equal(0.2025f, level.control.speedy, 4);
        level.Run(20);
        Assert.True(level.control.transform.position.y > 2.5f);
    }

    [Fact]
    public void WJumpsInTheGraceStepsAfterRollingOffAnEdge()
    {
        // The floor's leftmost tile spans -6.5 to -5.5, so rolling left from -6.3 takes the ball
        // off the open end.
        var level = At(-6.3f, Level.Rest);
        level.Run(1);
        level.Run(13, KeyCode.A);
        // The ball is already falling, yet onGround still reads true, and the W step below uses
        // that grace to jump.
        Assert.True(level.control.speedy < 0 && level.control.onGround);
        level.Run(1, KeyCode.W);
        Assert.True(level.control.speedy > 0.1f);
    }

    [Fact]
    public void HoldingWJumpsOnceAndSlowsTheFall()
    {
        var level = At(0, Level.Rest);
        level.Run(1);
        level.Run(1, KeyCode.W);
        for (int i = 0; i < 40; i++)
        {
            // Each step, gravity takes 0.01, and a held W gives back 0.0025 while rising and
            // 0.00125 while falling.
            float fall = level.control.speedy - 0.01f;
            level.Run(1, KeyCode.W);
            Assert.Equal(fall + (fall > 0 ? 0.0025f : 0.00125f), level.control.speedy, 4);
        }
    }

    [Fact]
    public void WOnAWallInTheAirJumpsAwayFromIt()
    {
        var level = At(23, 3);
        level.Run(1);
        level.Run(1, KeyCode.W);
        // The wall is to the right of the ball at x 23, so the jump's horizontal speed is
        // negative, away from the wall.
        Assert.Equal(-0.195f, level.control.speedx, 4);
        Assert.Equal(0.0825f, level.control.speedy, 4);
    }

    [Fact]
    public void WInTheAirJumpsOnceAFlight()
    {
        var level = At(0, Level.Rest);
        level.Run(1);
        level.Run(1, KeyCode.W);
        level.Run(5);
        float before = level.control.speedy;
        level.Run(1, KeyCode.W);
        // The 0.1925 is 0.2 less that step's net 0.0075, which is gravity's 0.01 less the 0.0025
        // that a held W gives back.
        Assert.Equal(before + 0.1925f, level.control.speedy, 4);
        level.Run(1);
        before = level.control.speedy;
        level.Run(1, KeyCode.W);
        // A second W in the same flight adds nothing beyond the held-W slowdown.
        Assert.Equal(before - 0.0075f, level.control.speedy, 4);
    }

    [Fact]
    public void GreenGroundDoesNotGiveTheDoubleJumpBack()
    {
        var level = At(10, Level.Rest);
        level.Run(1);
        level.Run(1, KeyCode.W);
        // The 0.2925 is green ground's 0.3 bounce less one held-W step's 0.0075, with no jump
        // added.
        Assert.Equal(0.2925f, level.control.speedy, 4);
    }

    [Fact]
    public void PurpleGroundTakesTheDoubleJumpAway()
    {
        var level = At(7, Level.Rest);
        level.Run(1);
        level.Run(1, KeyCode.W);
        level.Run(5);
        float before = level.control.speedy;
        level.Run(1, KeyCode.W);
        Assert.Equal(before - 0.0075f, level.control.speedy, 4);
    }

    [Fact]
    public void SChargesOnTheGroundAndReleasingLaunches()
    {
        var level = At(0, Level.Rest);
        level.Run(1);
        // Forty steps of S bring chargeTime to 150, and releasing S then launches the ball upward
        // at 0.3.
        level.Run(40, KeyCode.S);
        Assert.Equal(150, level.control.chargeTime);
        level.Run(1);
        Assert.Equal(0.3f, level.control.speedy, 4);
    }

    [Fact]
    public void SInTheAirLosesTheChargeAndQuickensTheFall()
    {
        var level = At(0, Level.Rest);
        level.Run(1);
        level.Run(10, KeyCode.S);
        // Moving the ball up to y 6 puts it in the air while S is still held.
        level.control.transform.position = new Vector2(0, 6);
        level.Run(10, KeyCode.S);
        Assert.Equal(0, level.control.chargeTime);
        Assert.Equal(-0.125f, level.control.speedy, 4);
    }

    [Theory]
    [InlineData(KeyCode.D, 1)]
    [InlineData(KeyCode.A, -1)]
    public void AOrDWhileChargingMoveTheBallItsOwnWay(KeyCode key, int way)
    {
        var level = At(0, Level.Rest);
        level.Run(1);
        level.Run(30, KeyCode.S, key);
        Assert.Equal(way, System.Math.Sign(level.control.transform.position.x));
    }

    [Fact]
    public void TheIndicatorShowsTheChargeOrTheWallToJumpFrom()
    {
        var level = At(0, Level.Rest);
        level.Run(1);
        var indicator = level.charge.spriteRenderer;
        Assert.False(indicator.enabled);
        // Before any charge, the ball sprite and the indicator share a height; once charging
        // starts they are 7 apart, with the ball sprite higher.
        Assert.Equal(level.charge.transform.position.y, level.control.player.position.y);
        level.Run(1, KeyCode.S);
        Assert.Equal("oneCharge", indicator.sprite.name);
        Assert.Equal(level.charge.transform.position.y + 7, level.control.player.position.y);
        level.Run(15, KeyCode.S);
        Assert.Equal("halfCharge", indicator.sprite.name);
        level.Run(14, KeyCode.S);
        Assert.Equal("fullCharge", indicator.sprite.name);
        // Beside the wall at x 24, in the air, the indicator shows oneCharge turned 90 degrees.
        level.control.transform.position = new Vector2(23, 3);
        level.Run(8);
        Assert.True(indicator.enabled);
        Assert.Equal("oneCharge", indicator.sprite.name);
        Assert.Equal(90, level.charge.transform.eulerAngles.z);
    }

    [Fact]
    public void GravityPullsUpTo0Point3AndTheRoofStopsARise()
    {
        var level = At(0, 20);
        level.Run(1);
        Assert.Equal(-0.01f, level.control.speedy, 4);
        // Falling at 0.01 a step, the ball reaches the 0.3 cap after 30 steps, well within these
        // 41.
        level.Run(40);
        Assert.Equal(-0.3f, level.control.speedy, 4);
        // The ceiling tiles at x -5 and -4 span y 1.5 to 2.5, low over the ball at -4, so the jump
        // is cut off and one later step leaves only gravity's -0.01.
        level = At(-4, Level.Rest);
        level.Run(1);
        level.Run(1, KeyCode.W);
        level.Run(1);
        Assert.Equal(-0.01f, level.control.speedy, 4);
    }

    [Fact]
    public void AFloorCornerSlidesTheBallOff()
    {
        // The ball sits beyond the floor's left edge at -6.5 and low enough to catch that corner,
        // which pushes it left.
        var level = At(-6.7f, 0.8f);
        level.Run(1);
        Assert.True(level.control.speedx < 0);
    }

    [Fact]
    public void ACeilingCornerSlidesTheBallOff()
    {
        // The ceiling ends at x -3.5; the ball just past that end, rising at 0.2, is pushed right
        // at more than 0.2.
        var level = At(-3.3f, 1.2f);
        level.control.speedy = 0.2f;
        level.Run(1);
        Assert.True(level.control.speedx > 0.2f);
    }

    [Fact]
    public void AFastBallStopsOnThinGround()
    {
        // The white tile's top side is 0.1 high at y 3.5, so its top edge is at 3.55. A fall of
        // nearly 5 reaches speeds above 0.1 a step, yet the ball must still stop on the side.
        var level = At(20, 8.5f);
        level.Run(60);
        Assert.True(level.control.onGround);
        Assert.True(level.control.transform.position.y > 3.55f + 0.36f);
    }

    [Fact]
    public void GreenGroundBouncesTheBall()
    {
        var level = At(10, Level.Rest);
        level.Run(1);
        Assert.Equal(0.3f, level.control.speedy, 4);
    }

    [Fact]
    public void RedGroundBlocksJumping()
    {
        var level = At(-2, Level.Rest);
        level.Run(1);
        // Five held W steps on the red tile at x -2 leave the vertical speed at 0.
        level.Run(5, KeyCode.W);
        Assert.Equal(0, level.control.speedy);
    }

    [Fact]
    public void SpaceMAndArrowsMoveFreelyThroughGround()
    {
        var level = At(0, Level.Rest);
        // Four steps move the ball 1 right and 1 down, 0.25 a step, taking it into the floor tile
        // with no gravity acting.
        level.Run(4, KeyCode.Space, KeyCode.M, KeyCode.DownArrow, KeyCode.RightArrow);
        Assert.Equal(1, level.control.transform.position.x, 4);
        Assert.Equal(Level.Rest - 1, level.control.transform.position.y, 4);
        Assert.Equal(0, level.control.speedy);
    }
}
