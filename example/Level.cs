using System.Globalization;
using UnityEngine;

/// <summary>
/// Builds the example's level in code and wires each script's fields as the Inspector would.
/// </summary>
public class Level
{
    public const int Ground = 8, Green = 9, Purple = 10, Red = 11, Player = 12;
    public PlayerControl control;
    public ChargeTimeScript charge;
    public GameObject firstCheckpoint, secondCheckpoint;
    public GreyGroundBehavior grey;
    public YellowGroundScript yellow;
    public OrangeGroundScript orange;
    public PinkGroundScript pink;
    public WhiteGroundScript white;
    public int steps;
    /// <summary>
    /// The height at which the ball rests on the floor from a checkpoint: 0.37 over the tiles' top,
    /// within the 0.375 circles that find the coloured grounds under it.
    /// </summary>
    public const float Rest = 0.87f;

    /// <summary>Empties the engine's level and builds this one, the player falling onto the first checkpoint.</summary>
    public static Level Build()
    {
        EngineLoop.Clear();
        var level = new Level();
        // The floor, open at its left end, with a low ceiling over part of it and a wall at its right end.
        for (int x = -6; x <= 24; x++)
        {
            if (x != -2 && x != 7 && x != 10 && x != 16)
            {
                Tile("Floor", x, 0, Ground);
            }
        }
        Tile("Ceiling", -5, 2, Ground);
        Tile("Ceiling", -4, 2, Ground);
        for (int y = 1; y <= 5; y++)
        {
            Tile("Wall", 24, y, Ground);
        }
        Tile("RedTile", -2, 0, Red);
        Tile("PurpleTile", 7, 0, Purple);
        Tile("GreenTile", 10, 0, Green);

        level.yellow = Tile("YellowTile", 12, 0, Ground).AddComponent<YellowGroundScript>();
        level.yellow.timeVisible = 50;
        level.yellow.whatIsPlayer = 1 << Player;

        level.grey = Placed("GreyTile", 16, 0).AddComponent<GreyGroundBehavior>();
        level.grey.ground = Tile("GreyGround", 16, 0, Ground);
        level.grey.Speed = 5;
        level.grey.whatIsPlayer = 1 << Player;

        level.firstCheckpoint = Trigger("Checkpoint1", 0, Rest).gameObject;
        level.firstCheckpoint.AddComponent<Checkpoint>();
        level.secondCheckpoint = Trigger("Checkpoint2", 14, Rest).gameObject;
        level.secondCheckpoint.AddComponent<Checkpoint>();
        Trigger("Hazard", 18, 3).gameObject.AddComponent<KillPlayer>();

        // The player: its collider and PlayerControl, the ball sprites, probes and clipping points.
        var body = new GameObject("PlayerPosition") { layer = Player };
        // Dropped from this height, the ball lands at Rest.
        body.transform.position = new Vector2(0, 2.23f);
        body.AddComponent<BoxCollider2D>();
        var control = level.control = body.AddComponent<PlayerControl>();
        control.moveSpeed = 0.01f;
        control.jumpHeight = 0.2f;
        control.whatIsGround = 1 << Ground | 1 << Green | 1 << Purple | 1 << Red;
        control.whatIsGreenGround = 1 << Green;
        control.whatIsPurpleGround = 1 << Purple;
        control.whatIsRedGround = 1 << Red;
        control.CurrentCheckpoint = level.firstCheckpoint;
        control.player = Child(body, "player", 0, 0);
        control.player.gameObject.AddComponent<SpriteRenderer>();
        control.player.gameObject.AddComponent<RenderScript>();
        control.player2 = Child(body, "player2", 0, 0);
        // The corner probes reach 0.35 out, so they stay clear of a floor the ball rests on.
        const float axis = 0.4f, diagonal = 0.25f;
        control.bottom = Child(body, "bottom", 0, -axis);
        control.bottomRight = Child(body, "bottomRight", diagonal, -diagonal);
        control.right = Child(body, "right", axis, 0);
        control.topRight = Child(body, "topRight", diagonal, diagonal);
        control.top = Child(body, "top", 0, axis);
        control.topLeft = Child(body, "topLeft", -diagonal, diagonal);
        control.left = Child(body, "left", -axis, 0);
        control.bottomLeft = Child(body, "bottomLeft", -diagonal, -diagonal);
        control.clipping1 = Child(body, "clipping1", 0, 0);
        control.clipping2 = Child(body, "clipping2", 0, 0);
        control.clipping3 = Child(body, "clipping3", 0, 0);
        control.clipping4 = Child(body, "clipping4", 0, 0);
        var indicator = Child(body, "charge", 0, 0).gameObject;
        indicator.AddComponent<SpriteRenderer>();
        var charge = level.charge = indicator.AddComponent<ChargeTimeScript>();
        charge.noCharge = new Sprite { name = "noCharge" };
        charge.oneCharge = new Sprite { name = "oneCharge" };
        charge.halfCharge = new Sprite { name = "halfCharge" };
        charge.fullCharge = new Sprite { name = "fullCharge" };
        charge.playerSprite = control.player;

        // Tiles that follow or mirror the player, up out of its reach.
        level.orange = Tile("OrangeTile", 2, 9, Ground).AddComponent<OrangeGroundScript>();
        level.orange.DistanceRight = 3;
        level.orange.player = body.transform;
        level.pink = Tile("PinkTile", 8, 9, Ground).AddComponent<PinkGroundScript>();
        level.pink.DistanceLeft = 3;
        level.pink.player = body.transform;

        // A white tile over the floor, its right side a hole.
        level.white = new GameObject("WhiteTile").AddComponent<WhiteGroundScript>();
        level.white.transform.position = new Vector2(20, 3);
        level.white.rightHole = true;
        level.white.top = Side("WhiteTop", 1, 0.1f);
        level.white.bottom = Side("WhiteBottom", 1, 0.1f);
        level.white.left = Side("WhiteLeft", 0.1f, 1);
        level.white.right = Side("WhiteRight", 0.1f, 1);
        return level;
    }

    static GameObject Placed(string name, float x, float y)
    {
        var placed = new GameObject(name);
        placed.transform.position = new Vector2(x, y);
        placed.AddComponent<SpriteRenderer>();
        return placed;
    }

    static GameObject Tile(string name, float x, float y, int layer)
    {
        var tile = Placed(name, x, y);
        tile.layer = layer;
        tile.AddComponent<BoxCollider2D>();
        return tile;
    }

    static BoxCollider2D Trigger(string name, float x, float y)
    {
        var trigger = new GameObject(name);
        trigger.transform.position = new Vector2(x, y);
        var collider = trigger.AddComponent<BoxCollider2D>();
        collider.isTrigger = true;
        return collider;
    }

    static Transform Child(GameObject parent, string name, float x, float y)
    {
        var child = new GameObject(name).transform;
        child.parent = parent.transform;
        child.localPosition = new Vector2(x, y);
        return child;
    }

    /// <summary>A thin side of the white tile; the tile's script puts it in place on start.</summary>
    static Transform Side(string name, float width, float height)
    {
        var side = new GameObject(name) { layer = Ground };
        side.AddComponent<BoxCollider2D>().size = new Vector2(width, height);
        return side.transform;
    }

    /// <summary>Holds the keys for that many fixed steps, then lets them go.</summary>
    public void Run(int count, params KeyCode[] keys)
    {
        Input.held.UnionWith(keys);
        for (int i = 0; i < count; i++)
        {
            EngineLoop.FixedStep();
            steps++;
        }
        Input.held.Clear();
    }

    public string PlayerLine()
    {
        var ball = control.transform.position;
        var indicator = charge.spriteRenderer;
        return $"step {steps} position {Text(ball.x)} {Text(ball.y)} speed {Text(control.speedx)} {Text(control.speedy)}"
            + $" onGround {control.onGround} onLeftWall {control.onLeftWall} onRightWall {control.onRightWall}"
            + $" chargeTime {control.chargeTime} indicator {(indicator.enabled ? indicator.sprite.name : "hidden")} {Text(charge.transform.eulerAngles.z)}"
            + $" ball {Text(control.player.eulerAngles.z)} checkpoint {control.CurrentCheckpoint.name}";
    }

    public string TilesLine()
    {
        var greyGround = grey.ground.transform.position;
        return $"grey alpha {Text(grey.sprite.color.a)} ground {Text(greyGround.y)} yellow {(yellow.spriteRenderer.enabled ? "shown" : "hidden")}"
            + $" orange {Point(orange.transform)} pink {Point(pink.transform)}"
            + $" white {Point(white.top)} {Point(white.bottom)} {Point(white.left)} {Point(white.right)}";
    }

    static string Point(Transform transform) => $"({Text(transform.position.x)}, {Text(transform.position.y)})";

    // Adding 0 turns -0 into 0, so that a stopped ball reads as 0.
    static string Text(float value) => (value + 0f).ToString("0.###", CultureInfo.InvariantCulture);
}
