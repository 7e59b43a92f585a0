/*
 * Checks the platform behaviours on the standard level: slippery ground, a moving belt, a
 * springboard, passthrough ledges, bricks, moving and rotating platforms and pushable barrels.
 * Each test builds the level, adds a platform component to a box made by LevelScene.Box, places
 * the player, then holds on-screen buttons or runs time and reads the player's position through X
 * and Y. Plat and Place need the scene and player that Build creates, so Build runs first; Ledge
 * and Mover call it themselves.
 */
using UnityEngine;
using Xunit;

public class PlatformTests : LevelTest
{
    /// <summary>
    /// Boxes go on the background layer unless a layer is given; Ledge passes PassThrough.
    /// </summary>
    static T Plat<T>(string name, Vector3 center, Vector3 size, int layer = LevelScene.Background) where T : Platform
    {
        return LevelScene.Box(name, center, size, layer).AddComponent<T>();
    }

    /// <summary>
    /// Sets the transform directly; tests do this before the first frame so the player starts
    /// there.
    /// </summary>
    void Place(float x, float y)
    {
        player.transform.position = new Vector3(x, y, 0f);
    }

    float X { get { return player.transform.position.x; } }

    float Y { get { return player.transform.position.y; } }

    // Runs right for a second, lets go, and gives how far the player slides on.
    float RunAndSlide()
    {
        Hold("Right", 1f);
        // Position at the moment the button is let go. The slide is the distance covered in the
        // next 1.5 s, in either direction.
        float x = X;
        Seconds(1.5f);
        return Mathf.Abs(X - x);
    }

    [Fact]
    public void L1_SlipperyPlatformLetsThePlayerSlideOn()
    {
        Build();
        // With drag 0.5 on the whole ground, the player should coast more than 3 units after
        // letting go.
        ground.AddComponent<SlipperyPlatform>().drag = 0.5f;
        Frames(1);
        Assert.True(RunAndSlide() > 3f);
    }

    [Fact]
    public void L1_PlainGroundStopsTheSlideOnceOffTheIce()
    {
        Build();
        // Ice from x -20 to 2, plain ground from 2 on.
        ground.transform.position = new Vector3(21f, -0.5f, 0f);
        // Centre 21 and width 38 make the ground span 2 to 40; the ice at centre -9, width 22,
        // spans -20 to 2, and both tops are at 0.
        ground.GetComponent<BoxCollider>().size = new Vector3(38f, 1f, 1f);
        Plat<SlipperyPlatform>("Ice", new Vector3(-9f, -0.5f, 0f), new Vector3(22f, 1f, 1f)).drag = 0.5f;
        Frames(1);
        float slide = RunAndSlide();
        // The player should end past 4, on the plain ground, and move less than 1 after release.
        Assert.True(X > 4f);
        Assert.True(slide < 1f, "slid " + slide);
    }

    [Fact]
    public void L2_SlidingPlatformCarriesTheStandingPlayer()
    {
        Build();
        ground.AddComponent<SlidingPlatform>().speed = new Vector2(1f, 0f);
        Frames(1);
        Seconds(1f);
        // Once a frame, not once per foot ray: with drag 8 the belt settles near 5 units a second.
        Assert.InRange(X, 3f, 6f);
        // The player stays at 0.5, its standing height on ground topped at 0, to one decimal.
        Assert.Equal(0.5f, Y, 1);
    }

    [Fact]
    public void L3_SpringboardLaunchesThePlayerUp()
    {
        Build();
        // Spring top at 0.5, with a trigger volume 1.2 tall around it; the player drops onto it
        // from y 3.
        SpringboardPlatform spring = Plat<SpringboardPlatform>("Spring", new Vector3(0f, 0.25f, 0f), new Vector3(2f, 0.5f, 1f));
        LevelScene.Trigger(spring.gameObject, new Vector3(2f, 1.2f, 1f));
        Place(0f, 3f);
        Frames(1);
        float top = 0f;
        for (int i = 0; i < 50; i++)
        {
            Frames(1);
            top = Mathf.Max(top, Y);
        }
        // springForce 20 replaces the fall speed: the peak is near 8 (added to it, near 5.6).
        Assert.InRange(top, 7f, 9f);
    }

    PassthroughPlatform Ledge(bool requireJump)
    {
        Build();
        // The ledge spans y 2 to 2.5 on the PassThrough layer. The player placed at 3 should
        // settle standing on it (top 2.5 plus 0.5) within 0.2 s.
        PassthroughPlatform ledge = Plat<PassthroughPlatform>("Ledge", new Vector3(0f, 2.25f, 0f), new Vector3(4f, 0.5f, 1f), LevelScene.PassThrough);
        ledge.requireJump = requireJump;
        Place(0f, 3f);
        Frames(1);
        Seconds(0.2f);
        Assert.Equal(3f, Y, 1);
        return ledge;
    }

    [Fact]
    public void L4_DownDropsThePlayerThroughThePassthroughPlatform()
    {
        Ledge(false);
        // With requireJump off, holding Down alone drops the player to the ground at 0.5.
        Hold("Down", 1f);
        Assert.Equal(0.5f, Y, 1);
    }

    [Fact]
    public void L4_RequireJumpNeedsDownAndJumpAndCancelsTheJump()
    {
        Ledge(true);
        // Down alone keeps the player on the ledge. Adding Jump should drop through without rising
        // past 3.05.
        Touch.Press("Down");
        Seconds(0.5f);
        Assert.Equal(3f, Y, 1);
        Touch.Press("Jump");
        float top = 0f;
        for (int i = 0; i < 50; i++)
        {
            Frames(1);
            top = Mathf.Max(top, Y);
        }
        Assert.True(top < 3.05f, "jumped to " + top);
        Assert.Equal(0.5f, Y, 1);
    }

    /// <summary>
    /// Fills the brick's particle, collider and renderer fields; tests read them to tell a broken
    /// brick: particles playing, collider and renderer off.
    /// </summary>
    Brick MakeBrick(Vector3 center, Vector3 size)
    {
        Brick brick = Plat<Brick>("Brick", center, size);
        brick.particles = brick.gameObject.AddComponent<ParticleSystem>();
        brick.myCollider = brick.GetComponent<BoxCollider>();
        brick.myRenderer = brick.gameObject.AddComponent<MeshRenderer>();
        return brick;
    }

    [Fact]
    public void L5_BrickBreaksWhenHitFromBelow()
    {
        Build();
        // The brick's bottom is at 1.5, above the standing player, so a 0.3 s jump should strike
        // it from below.
        Brick brick = MakeBrick(new Vector3(0f, 1.75f, 0f), new Vector3(1f, 0.5f, 1f));
        Frames(1);
        Hold("Jump", 0.3f);
        Assert.True(brick.particles.isPlaying);
        Assert.False(brick.myCollider.enabled);
        Assert.False(brick.myRenderer.enabled);
    }

    [Fact]
    public void L5_BrickStoodOnOrWalkedIntoStaysWhole()
    {
        Build();
        // The floor brick spans y 1.5 to 2 and the player starts standing on it; the wall spans x
        // 3.5 to 4.5. The player walks off onto the ground and stops against the wall between x 3
        // and 3.5.
        Brick floor = MakeBrick(new Vector3(0f, 1.75f, 0f), new Vector3(2f, 0.5f, 1f));
        Brick wall = MakeBrick(new Vector3(4f, 0.5f, 0f), new Vector3(1f, 1f, 1f));
        Place(0f, 2.5f);
        Frames(1);
        Hold("Right", 2f);
        Assert.Equal(0.5f, Y, 1);
        Assert.InRange(X, 3f, 3.5f);
        foreach (Brick brick in new[] { floor, wall })
        {
            Assert.True(brick.myCollider.enabled && brick.myRenderer.enabled);
            Assert.False(brick.particles.isPlaying);
        }
    }

    // A mover at the origin, 0.5 thick, with its two markers, and the player standing on it.
    T Mover<T>(Vector3 right, Vector3 left) where T : Platform
    {
        Build();
        T mover = Plat<T>("Mover", new Vector3(0f, 2f, 0f), new Vector3(3f, 0.5f, 1f));
        GameObject r = new GameObject("Right");
        r.transform.position = right;
        GameObject l = new GameObject("Left");
        l.transform.position = left;
        // Right and Left are set by name through reflection, so any T used here needs public
        // fields with those names.
        typeof(T).GetField("Right").SetValue(mover, r);
        typeof(T).GetField("Left").SetValue(mover, l);
        // 2.75 is the mover's top at 2.25 plus the 0.5 standing height.
        Place(0f, 2.75f);
        return mover;
    }

    /// <summary>
    /// The mover must be within 0.5 of the marker, the player within 0.1 of its x, and the player
    /// 0.75 above its centre (half thickness 0.25 plus 0.5).
    /// </summary>
    void AssertRides(Platform mover, Vector3 marker)
    {
        Assert.True(Vector3.Distance(mover.transform.position, marker) < 0.5f, "mover at " + mover.transform.position);
        Assert.InRange(X - mover.transform.position.x, -0.1f, 0.1f);
        Assert.Equal(mover.transform.position.y + 0.75f, Y, 1);
    }

    // The mover reaches one marker in a leg of 2.25 s, then the other, and its rider goes along.
    void CarriesItsRiderBetween<T>(Vector3 right, Vector3 left) where T : Platform
    {
        T mover = Mover<T>(right, left);
        Seconds(2.3f);
        Vector3 at = mover.transform.position;
        // The first marker reached is not set by the test, so the nearer one after the first leg
        // counts as reached, and the other is expected after the second leg.
        Vector3 first = Vector3.Distance(at, right) < Vector3.Distance(at, left) ? right : left;
        AssertRides(mover, first);
        Seconds(2.3f);
        AssertRides(mover, first == right ? left : right);
    }

    [Fact]
    public void L6_BackAndForthPlatform2CarriesItsRider()
    {
        CarriesItsRiderBetween<BackAndForthPlatform2>(new Vector3(3f, 2f, 0f), new Vector3(-3f, 2f, 0f));
    }

    [Fact]
    public void L6_UpAndDown2CarriesItsRider()
    {
        // Vertical markers at y 1 and 5, with the mover starting at 2.
        CarriesItsRiderBetween<UpAndDown2>(new Vector3(0f, 5f, 0f), new Vector3(0f, 1f, 0f));
    }

    [Fact]
    public void L6_RiderWhoWalksOffIsLeftBehind()
    {
        // The player walks off the right end during the 1 s hold. After that, its x must stay put
        // for 2 s on the ground, with no parent.
        Mover<BackAndForthPlatform2>(new Vector3(3f, 2f, 0f), new Vector3(-3f, 2f, 0f));
        Frames(1);
        Hold("Right", 1f);
        Seconds(0.5f);
        float x = X;
        Seconds(2f);
        Assert.Null(player.transform.parent);
        Assert.Equal(0.5f, Y, 1);
        Assert.Equal(x, X, 1);
    }

    [Fact]
    public void L7_RotationPlatformCirclesItsCentreWithItsRider()
    {
        Build();
        GameObject pivot = new GameObject("Pivot");
        pivot.transform.position = new Vector3(0f, 4f, 0f);
        // The wheel is parented to a pivot at (0, 4) with radius 2, and the player starts standing
        // on it, 0.8 above its centre.
        RotationPlatform wheel = Plat<RotationPlatform>("Wheel", pivot.transform.position, new Vector3(2f, 0.5f, 1f));
        wheel.transform.parent = pivot.transform;
        wheel.radius = 2f;
        Place(2f, 4.8f);
        Frames(1);
        Seconds(0.2f);
        Vector3 centre = pivot.transform.position;
        // Four samples 0.4 s apart: the wheel stays 2 from the pivot, and the player keeps the
        // wheel's x and stands 0.75 above it.
        for (int i = 0; i < 4; i++)
        {
            Seconds(0.4f);
            Vector3 at = wheel.transform.position;
            Assert.Equal(2f, Vector3.Distance(at, centre), 2);
            Assert.Equal(at.x, X, 1);
            Assert.Equal(at.y + 0.75f, Y, 1);
        }
        // Ending above 5.5 shows that the wheel has climbed round the circle.
        Assert.True(wheel.transform.position.y > 5.5f);
    }

    Rigidbody Barrel(float x, int characterLayer)
    {
        // A 0.8 box on layer 11, resting on the ground at y 0.4; characterLayer names the layer
        // whose touch pushes it.
        GameObject barrel = LevelScene.Box("Barrel", new Vector3(x, 0.4f, 0f), new Vector3(0.8f, 0.8f, 1f), 11);
        barrel.AddComponent<BarrelPush>().characterLayer = characterLayer;
        return barrel.AddComponent<Rigidbody>();
    }

    [Fact]
    public void L8_BumpedBarrelRollsAwayFromThePlayer()
    {
        Build();
        Rigidbody barrel = Barrel(3f, player.gameObject.layer);
        Frames(1);
        Hold("Right", 1f);
        Assert.True(barrel.velocity.x > 0f);
        Assert.True(barrel.transform.position.x > 3f);
    }

    [Fact]
    public void L8_BarrelGoesLeftFromTheRightOnlyAtRestAndForTheCharacter()
    {
        Build();
        // Three barrels at one spot: one for the player, one for another layer, one already rolling.
        Rigidbody left = Barrel(-2f, player.gameObject.layer);
        Rigidbody other = Barrel(-2f, 12);
        Rigidbody rolling = Barrel(-2f, player.gameObject.layer);
        rolling.velocity = new Vector3(2f, 0f, 0f);
        Frames(1);
        Hold("Left", 1f);
        // Only the resting barrel tied to the player's layer is pushed, to exactly -1 on x. The
        // other-layer barrel stays still, and the rolling one keeps its 2.
        Assert.Equal(-1f, left.velocity.x);
        Assert.Equal(0f, other.velocity.x);
        Assert.Equal(2f, rolling.velocity.x);
    }
}
