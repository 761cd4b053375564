/*
 * Checks the level's checkpoints, hazard, fall limit and coloured tiles by placing the player,
 * running fixed steps and reading the objects that Level.Build kept. Trigger effects arrive
 * through the engine loop's OnTriggerEnter2D, sent in the first step in which the two boxes
 * overlap.
 */
using UnityEngine;
using Xunit;

/// <summary>Checkpoints, hazards and the tiles, run on the example's level.</summary>
public class TileTests
{
    [Fact]
    public void EnteringACheckpointMakesItTheRespawnPoint()
    {
        // The second checkpoint's trigger is at (14, Rest), so the player's box overlaps it in the
        // first step.
        var level = PlayerTests.At(14, Level.Rest);
        level.Run(1);
        Assert.Same(level.secondCheckpoint, level.control.CurrentCheckpoint);
    }

    [Fact]
    public void ACheckpointIsNotTakenByAnotherObject()
    {
        var level = Level.Build();
        // A box that overlaps the checkpoint without being the player must leave the first
        // checkpoint as the respawn point.
        var other = new GameObject("Other");
        other.AddComponent<BoxCollider2D>();
        other.transform.position = new Vector2(14, Level.Rest);
        level.Run(1);
        Assert.Same(level.firstCheckpoint, level.control.CurrentCheckpoint);
    }

    [Fact]
    public void TheHazardSendsThePlayerBackToTheCheckpoint()
    {
        // The hazard's trigger is at (18, 3); touching it returns the body to the first
        // checkpoint's position and zeroes both speeds.
        var level = PlayerTests.At(18, 3);
        level.control.speedx = 0.1f;
        level.Run(1);
        Assert.Equal(new Vector3(0, Level.Rest, 0), level.control.transform.position);
        Assert.Equal(0, level.control.speedx);
        Assert.Equal(0, level.control.speedy);
    }

    [Fact]
    public void A100StepFallSendsThePlayerBackToTheCheckpoint()
    {
        // The player is placed left of the floor's open end at -6.5, so it falls without landing;
        // the return comes only on the 101st step.
        var level = PlayerTests.At(-10, 0);
        level.Run(100);
        Assert.Equal(-10, level.control.transform.position.x);
        level.Run(1);
        Assert.Equal(0, level.control.transform.position.x);
    }

    [Fact]
    public void TheGreyTileFadesUnderThePlayerAndComesBack()
    {
        var level = Level.Build();
        // The player has landed at x 0, far from the grey tile, so the tile keeps its full alpha.
        level.Run(100);
        Assert.Equal(1, level.grey.sprite.color.a);
        level.control.transform.position = new Vector2(16, Level.Rest);
        level.Run(1);
        // With the alpha falling 0.05 a step, it reaches 0 by the 20th step; the next run checks
        // that the ground has moved up to y 20 by then, and the run after it that the ground is
        // back at 0.
        Assert.Equal(0.95f, level.grey.sprite.color.a, 4);
        level.Run(20);
        Assert.Equal(20, level.grey.ground.transform.position.y);
        level.Run(30);
        Assert.Equal(0, level.grey.ground.transform.position.y);
    }

    [Fact]
    public void TheYellowTileShowsNearThePlayerAndForTimeVisibleAfter()
    {
        var level = Level.Build();
        level.Run(1);
        Assert.False(level.yellow.spriteRenderer.enabled);
        level.control.transform.position = new Vector2(12, Level.Rest);
        level.Run(1);
        level.control.transform.position = new Vector2(0, Level.Rest);
        // With timeVisible 50, the tile stays shown for 49 steps after the player leaves and hides
        // on the 50th.
        level.Run(49);
        Assert.True(level.yellow.spriteRenderer.enabled);
        level.Run(1);
        Assert.False(level.yellow.spriteRenderer.enabled);
    }

    [Fact]
    public void TheOrangeTileFollowsThePlayerWithinItsDistance()
    {
        var level = PlayerTests.At(4, 5);
        level.Run(1);
        // The tile starts at x 2 with DistanceRight 3, so it follows the player to x 4 but stops
        // at 5 when the player is at 8.
        Assert.Equal(new Vector3(4, 9, 0), level.orange.transform.position);
        level.control.transform.position = new Vector2(8, Level.Rest);
        level.Run(1);
        Assert.Equal(new Vector3(5, 9, 0), level.orange.transform.position);
    }

    [Fact]
    public void ThePinkTileMirrorsThePlayerPastItsAnchor()
    {
        var level = PlayerTests.At(10, Level.Rest);
        level.Run(1);
        // The pink tile's anchor is x 8 with DistanceLeft 3; these are the positions the test
        // expects for a player at 10 and at 7.
        Assert.Equal(5, level.pink.transform.position.x);
        level.control.transform.position = new Vector2(7, Level.Rest);
        level.Run(1);
        Assert.Equal(6, level.pink.transform.position.x);
    }

    [Fact]
    public void TheWhiteTilePutsItsSidesOnItsEdgesOrAboveForTheHole()
    {
        var level = Level.Build();
        level.Run(1);
        // The white tile is at (20, 3), so its top, bottom and left sides sit half a unit out on
        // those edges; with rightHole set, the right side is instead placed at y 10.
        Assert.Equal(new Vector3(20, 3.5f, 0), level.white.top.position);
        Assert.Equal(new Vector3(20, 2.5f, 0), level.white.bottom.position);
        Assert.Equal(new Vector3(19.5f, 3, 0), level.white.left.position);
        Assert.Equal(new Vector3(20, 10, 0), level.white.right.position);
    }
}
