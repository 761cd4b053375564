using UnityEngine;
using Xunit;

// The tests share the engine's one level, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Jobs 1 to 9: the ball's own moves, run on the example's level with held keys.</summary>
public class PlayerTests
{
    /// <summary>The example's level with the player moved to a place, as the free-move keys would.</summary>
    internal static Level At(float x, float y)
    {
        var level = Level.Build();
        level.control.transform.position = new Vector2(x, y);
        return level;
    }

    [Fact]
    public void HoldingDRollsRightUpToTheCapAndTurnsTheBall()
    {
        var level = Level.Build();
        level.Run(20);
        level.Run(1, KeyCode.D);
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
}
