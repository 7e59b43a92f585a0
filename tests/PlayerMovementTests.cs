/*
 * Checks player movement on a built level by pressing on-screen inputs, stepping frames and then
 * asserting state, position and velocity. It covers running into walls, jumps, falls, wall slides
 * and wall jumps, ledge hanging, ladders, crouching, swimming, the choice of input source, state
 * events, facing, and several ordering rules. The private helpers step EngineHost frames directly:
 * Seen collects every state passed through, Until stops early once a condition holds, and
 * PeakOfJump tracks the highest point of a jump with an optional second press. HoldXPlatform
 * parents its rider and claims control of x, which the rule test uses to check that such a parent
 * stops the player's own leftward movement.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class PlayerMovementTests : LevelTest
{
    // A platform that carries its rider and takes over its x, as TopStepPlatform does while climbing.
    class HoldXPlatform : Platform
    {
        /// <summary>
        /// Returning true claims x for this platform, which the rule test relies on to freeze the
        /// rider's x.
        /// </summary>
        public override bool overrideX { get { return true; } }

        public override Transform ParentOnStand(RaycastCharacterController character) { return transform; }
    }

    Vector3 At { get { return player.transform.position; } }

    // Runs the frames and gives every state the player was in.
    HashSet<CharacterState> Seen(float seconds)
    {
        HashSet<CharacterState> seen = new HashSet<CharacterState>();
        // The 0.01 margin stops float drift in the summed frameTime from adding an extra frame.
        // For example, 0.3 s at 0.02 s per frame gives 15 frames rather than 16.
        for (float t = 0f; t < seconds - 0.01f; t += EngineHost.frameTime)
        {
            EngineHost.Frame();
            seen.Add(player.State);
        }
        return seen;
    }

    // Runs frames until done, for at most the given time.
    void Until(System.Func<bool> done, float seconds)
    {
        // done is tested before each frame, so nothing runs if it already holds. The time cap ends
        // the loop when it never holds, so callers check the outcome themselves.
        for (float t = 0f; t < seconds && !done(); t += EngineHost.frameTime)
        {
            EngineHost.Frame();
        }
    }

    // Jumps, presses jump again at the given frame, and gives the highest point.
    float PeakOfJump(float seconds, int secondPressFrame, HashSet<CharacterState> seen)
    {
        // The peak starts at the standing height, so a jump that never rises returns that height.
        float peak = At.y;
        Touch.Press("Jump");
        // The frame count is seconds divided by frameTime; 2 s is 100 frames at 0.02 s.
        for (int i = 0; i < seconds / EngineHost.frameTime; i++)
        {
            // Jump is held for the first two frames and then released, so the first jump is a
            // short press.
            if (i == 2)
            {
                Touch.Release("Jump");
            }
            // The second press and release happen before the same frame, so it counts as a single
            // tap. Both callers use frame 25, which is 0.5 s in.
            if (i == secondPressFrame)
            {
                Touch.Press("Jump");
                Touch.Release("Jump");
            }
            EngineHost.Frame();
            // seen belongs to the caller, so states accumulate across calls.
            seen.Add(player.State);
            peak = Mathf.Max(peak, At.y);
        }
        return peak;
    }

    [Fact]
    public void P1_Run()
    {
        Build();
        LevelScene.Box("Wall", new Vector3(6.5f, 1f, 0f), new Vector3(1f, 2f, 1f));
        Frames(1);
        Assert.Equal(CharacterState.IDLE, player.State);
        Touch.Press("Right");
        // WALKING shows within three frames, and after another half second the player is RUNNING.
        Frames(3);
        Assert.Equal(CharacterState.WALKING, player.State);
        Seconds(0.5f);
        Assert.Equal(CharacterState.RUNNING, player.State);
        // Two seconds of holding Right in total leave time to reach the wall and press against it.
        Seconds(1.5f);
        // The wall's face is at x 6 and the side rays reach 0.3.
        Assert.InRange(At.x, 5.6f, 5.71f);
        Assert.Equal(0.5f, At.y, 2);
        Touch.Release("Right");
        // Half a second after release, the player has come to rest in IDLE at standing height.
        Seconds(0.5f);
        Assert.Equal(CharacterState.IDLE, player.State);
        Assert.Equal(0.5f, At.y, 2);
    }

    [Fact]
    public void P2_JumpAndDoubleJump()
    {
        Build();
        Frames(1);
        HashSet<CharacterState> seen = new HashSet<CharacterState>();
        // canDoubleJump is still off, so the press at frame 25 must not produce a second jump.
        float single = PeakOfJump(2f, 25, seen);
        Assert.True(single > 1.5f, "peak " + single);
        Assert.Contains(CharacterState.JUMPING, seen);
        Assert.DoesNotContain(CharacterState.DOUBLE_JUMPING, seen);
        // Two seconds is long enough to land at 0.5 and return to IDLE before the next jump.
        Assert.Equal(0.5f, At.y, 2);
        Assert.Equal(CharacterState.IDLE, player.State);
        player.jump.canDoubleJump = true;
        float twice = PeakOfJump(2f, 25, seen);
        // With double jump on, the same press schedule must peak more than 0.5 higher.
        Assert.True(twice > single + 0.5f, single + " then " + twice);
        Assert.Contains(CharacterState.DOUBLE_JUMPING, seen);
        Assert.Equal(0.5f, At.y, 2);
    }

    [Fact]
    public void P3_FallAndLand()
    {
        Build();
        // The ledge is 6 wide and centred at x -2, spanning -5 to 1 with its top at 20, so the
        // player stands at 20.5. Walking right for 0.4 s takes it off the edge.
        LevelScene.Box("High", new Vector3(-2f, 19.5f, 0f), new Vector3(6f, 1f, 1f));
        player.transform.position = new Vector3(0f, 20.5f, 0f);
        Frames(1);
        Hold("Right", 0.4f);
        float fastest = 0f;
        // 150 frames are 3 s, long enough to fall about 20 and land.
        for (int i = 0; i < 150; i++)
        {
            float y = At.y;
            EngineHost.Frame();
            // fastest keeps the largest drop in a single frame. With a cap of 12 per second at
            // 0.02 s per frame, that is 0.24.
            fastest = Mathf.Max(fastest, y - At.y);
            // Frame 30, 0.6 s into the fall, must already show FALLING.
            if (i == 30)
            {
                Assert.Equal(CharacterState.FALLING, player.State);
            }
        }
        Assert.Equal(12f * EngineHost.frameTime, fastest, 3);
        Assert.Equal(0.5f, At.y, 2);
        Assert.Equal(CharacterState.IDLE, player.State);
    }

    [Fact]
    public void P4_WallSlideAndWallJump()
    {
        Build();
        // The wall is centred at 3.5 and 1 wide, so its face is at x 3. The player at 2.7 sits one
        // side-ray reach (0.3) from it.
        player.transform.position = new Vector3(2.7f, 6f, 0f);
        LevelScene.Box("Wall", new Vector3(3.5f, 5f, 0f), new Vector3(1f, 10f, 1f));
        player.wall.canWallSlide = true;
        player.wall.canWallJump = true;
        Frames(1);
        Touch.Press("Right");
        Seconds(0.6f);
        Assert.Equal(CharacterState.WALL_SLIDING, player.State);
        // The slide speed is -2.4, a fifth of the fall cap of 12 per second checked in the fall
        // test.
        Assert.Equal(-12f * 0.2f, player.Velocity.y, 2);
        float y = At.y;
        Touch.Release("Right");
        // Left is pressed a frame before Jump, so the jump is made while pushing away from the
        // wall.
        Touch.Press("Left");
        Frames(1);
        Touch.Press("Jump");
        Assert.Contains(CharacterState.WALL_JUMPING, Seen(0.3f));
        // The jump must lift the player more than 0.5 and carry it left of 2.3, at least 0.4 from
        // where it slid.
        Assert.True(At.y > y + 0.5f && At.x < 2.3f, At.ToString());
    }

    [Fact]
    public void P5_LedgeHangThenClimbOrDrop()
    {
        Build(2.7f);
        // The block is 2 wide and 1.6 tall and centred at (4, 0.8), so its top left corner is (3,
        // 1.6).
        LevelScene.Box("Block", new Vector3(4f, 0.8f, 0f), new Vector3(2f, 1.6f, 1f));
        player.ledgeHanging.canLedgeHang = true;
        Frames(1);
        // A short jump is enough to reach the corner; Seen then runs for a second while the player
        // catches the ledge.
        Hold("Jump", 0.1f);
        Assert.Contains(CharacterState.LEDGE_HANGING, Seen(1f));
        Assert.True(player.IsLedgeHanging);
        // The corner (3, 1.6) plus hangOffset.
        Assert.Equal(2.7f, At.x, 3);
        Assert.Equal(1f, At.y, 3);
        // Holding Down lets go of the ledge, and a second later the player is back on the ground
        // at 0.5.
        Hold("Down", 0.1f);
        Seconds(1f);
        Assert.False(player.IsLedgeHanging);
        Assert.Equal(0.5f, At.y, 2);
        // A second jump catches the ledge again, and holding Up from there climbs it.
        Hold("Jump", 0.1f);
        Seconds(1f);
        Assert.True(player.IsLedgeHanging);
        Touch.Press("Up");
        HashSet<CharacterState> seen = Seen(1f);
        Assert.Contains(CharacterState.LEDGE_CLIMBING, seen);
        Assert.Equal(CharacterState.IDLE, player.State);
        // Standing on the block.
        Assert.Equal(2.1f, At.y, 2);
        // The block's top at 1.6 plus the 0.5 standing offset gives 2.1, and x past 3 puts the
        // player over the block.
        Assert.True(At.x > 3f, At.ToString());
    }

    [Fact]
    public void P6_Ladder()
    {
        // Thin steps from y 0.4 up to the top step at 4; climbed over above 3.8.
        Build(5f);
        LadderControl control = new GameObject("Ladder").AddComponent<LadderControl>();
        control.ledgeClimbOffset = 3.8f;
        // Step i is 0.1 thick with its top at i × 0.4: step 1 tops out at 0.4 and step 10 at 4.
        for (int i = 1; i <= 10; i++)
        {
            GameObject step = LevelScene.Box("Step" + i, new Vector3(5f, i * 0.4f - 0.05f, 0f), new Vector3(1f, 0.1f, 1f), LevelScene.Climbable);
            step.transform.parent = control.transform;
            // Only the tenth step is a TopStepPlatform; the other nine are LadderColliders, and
            // all ten share one control.
            Ladder ladder = i < 10 ? (Ladder)step.AddComponent<LadderCollider>() : step.AddComponent<TopStepPlatform>();
            ladder.control = control;
        }
        player.climbing.allowClimbing = true;
        player.climbing.climbOffset = new Vector2(0f, 0.8f);
        Frames(1);
        Touch.Press("Up");
        Frames(5);
        Assert.Equal(CharacterState.CLIMBING, player.State);
        // Up is held until the climb over the top begins, for at most 3 s.
        Until(() => player.State == CharacterState.CLIMB_TOP_OF_LADDER_UP, 3f);
        Touch.Release("Up");
        // The ledge climb height equals ledgeClimbOffset, and the player is placed exactly at that
        // height when the climb over begins.
        Assert.Equal(3.8f, control.LedgeClimbHeight);
        Assert.Equal(control.LedgeClimbHeight, At.y, 3);
        Seconds(1f);
        Assert.Equal(CharacterState.IDLE, player.State);
        // Standing on top, the player's parent is the top step, and its height is the top at 4
        // plus 0.5.
        Assert.IsType<TopStepPlatform>(player.MyParent);
        Assert.Equal(4.5f, At.y, 2);
        // Pressing Down from the top climbs back down the ladder and reaches the ground at 0.5
        // within 3.5 s.
        Touch.Press("Down");
        HashSet<CharacterState> seen = Seen(3.5f);
        Assert.Contains(CharacterState.CLIMB_TOP_OF_LADDER_DOWN, seen);
        Assert.Contains(CharacterState.CLIMBING, seen);
        Assert.Equal(0.5f, At.y, 2);
    }

    [Fact]
    public void P7_CrouchAndCrouchSlide()
    {
        Build();
        player.crouch.canCrouch = true;
        player.crouch.canCrouchSlide = true;
        Frames(1);
        // Half a second of running before Down turns the crouch into a crouch slide.
        Touch.Press("Right");
        Seconds(0.5f);
        Touch.Press("Down");
        Frames(1);
        Assert.Equal(CharacterState.CROUCH_SLIDING, player.State);
        float x = At.x;
        // The slide carries the player more than 1 further before it settles into CROUCHING.
        Seconds(1.5f);
        Assert.Equal(CharacterState.CROUCHING, player.State);
        Assert.True(At.x > x + 1f, x + " to " + At.x);
        x = At.x;
        Seconds(0.3f);
        // While crouching, the held Right does not move the player at all.
        Assert.Equal(x, At.x, 3);
        Touch.Release("Down");
        Seconds(0.3f);
        // Releasing Down lets the still-held Right move the player again.
        Assert.True(At.x > x + 0.3f);
    }

    [Fact]
    public void P8_Swim()
    {
        Build();
        // Swimming is switched on directly at height 10.
        player.transform.position = new Vector3(0f, 10f, 0f);
        player.IsSwimming = true;
        Frames(1);
        Touch.Press("Right");
        Seconds(1f);
        // After a second the player has moved 1 to 2.5 right and sunk to between 8 and 9.5, still
        // sinking faster than 2 per second.
        Assert.InRange(At.x, 1f, 2.5f);
        Assert.InRange(At.y, 8f, 9.5f);
        Assert.True(player.Velocity.y < -2f);
        // A jump press while swimming keeps the state SWIMMING and turns the vertical velocity
        // upward within one frame.
        Touch.Press("Jump");
        Frames(1);
        Assert.Equal(CharacterState.SWIMMING, player.State);
        Assert.True(player.Velocity.y > 0f);
        float y = At.y;
        Frames(5);
        Assert.True(At.y > y, y + " to " + At.y);
    }

    [Fact]
    public void P12_InputSource()
    {
        Build();
        Frames(1);
        // The first build takes the on-screen touch input and shows the controller buttons.
        Assert.Same(Touch, player.characterInput);
        Assert.True(menu.ListControllerButtons.activeSelf);
        // Level 2 is reloaded and false is saved under that key before building again. The rebuilt
        // player then uses its own SimpleCharacterInput and hides both the controller and pause
        // buttons.
        LevelScene.Load(2, dataPath);
        ES2.Save(false, "ntmcdata.amz?tag=ShowOnScreen");
        Build();
        Frames(1);
        Assert.Same(player.GetComponent<SimpleCharacterInput>(), player.characterInput);
        Assert.False(menu.ListControllerButtons.activeSelf);
        Assert.False(menu.PauseButton.activeSelf);
        // Movement now comes from the Horizontal axis rather than a touch press.
        EngineHost.SetAxis("Horizontal", 1f);
        Seconds(0.5f);
        Assert.True(At.x > 1f, At.ToString());
    }

    [Fact]
    public void P15_StateEvents()
    {
        Build();
        List<string> events = new List<string>();
        // Each event is logged as "previous>state".
        player.CharacterAnimationEvent += (state, previous) => events.Add(previous + ">" + state);
        // By default only changes are sent, so idle frames add nothing after the first NONE to
        // IDLE event.
        Frames(3);
        Touch.Press("Right");
        Seconds(0.5f);
        Assert.Equal(new[] { "NONE>IDLE", "IDLE>WALKING", "WALKING>RUNNING" }, events);
        events.Clear();
        // With per-frame events on, each of the four frames sends an event even though the state
        // stays RUNNING.
        player.sendAnimationEventsEachFrame = true;
        Frames(4);
        Assert.Equal(new[] { "RUNNING>RUNNING", "RUNNING>RUNNING", "RUNNING>RUNNING", "RUNNING>RUNNING" }, events);
    }

    [Fact]
    public void P17_Facing()
    {
        Build();
        player.directionChecker = player.gameObject.AddComponent<DirectionChecker>();
        player.ledgeHanging.canLedgeHang = true;
        Frames(1);
        Assert.Equal(1, player.CurrentDirection);
        Touch.Press("Left");
        Frames(1);
        Assert.Equal(-1, player.CurrentDirection);
        // Turning mirrors the ray setup: the first side ray points the way the player faces, and
        // the first foot offset flips sign, 0.2 facing left and -0.2 facing right.
        Assert.Equal(RC_Direction.LEFT, player.sides[0].direction);
        Assert.Equal(0.2f, player.feetColliders[0].offset.x);
        Assert.Equal(0.3f, player.ledgeHanging.hangOffset.x);
        // Facing is kept after release: half a second with no input still faces left.
        Touch.Release("Left");
        Seconds(0.5f);
        Assert.Equal(-1, player.CurrentDirection);
        Touch.Press("Right");
        Frames(1);
        Assert.Equal(1, player.CurrentDirection);
        Assert.Equal(RC_Direction.RIGHT, player.sides[0].direction);
        Assert.Equal(-0.2f, player.feetColliders[0].offset.x);
    }

    [Fact]
    public void P1_Rule_ParentOverridingXStopsLeftwardTranslate()
    {
        Build();
        player.transform.position = new Vector3(2f, 3f, 0f);
        // The lift is 7 wide and centred at x -2.5, spanning -6 to 1 with its top at 1. The player
        // dropped from (2, 3) while pressing Left lands on it and is parented to it.
        LevelScene.Box("Lift", new Vector3(-2.5f, 0.75f, 0f), new Vector3(7f, 0.5f, 1f)).AddComponent<HoldXPlatform>();
        Frames(1);
        Touch.Press("Left");
        Until(() => player.MyParent != null, 2f);
        Assert.NotNull(player.MyParent);
        // Although leftward velocity exceeds 1 per second, x holds still for 0.3 s because the
        // parent's overrideX has taken over x.
        Assert.True(player.Velocity.x < -1f);
        float x = At.x;
        Seconds(0.3f);
        Assert.Equal(x, At.x, 3);
    }

    [Fact]
    public void P4_Rule_DigitalWallJumpPushesAwayWithNoInput()
    {
        Build();
        // The wall test mirrored: the wall's face is at x -3, and the player presses Left into it.
        player.transform.position = new Vector3(-2.7f, 6f, 0f);
        LevelScene.Box("Wall", new Vector3(-3.5f, 5f, 0f), new Vector3(1f, 10f, 1f));
        player.movement.movementStyle = MovementStyle.DIGITAL;
        player.wall.canWallJump = true;
        // Digital movement with easyWallJump on. Left is released the frame after the jump, so no
        // input steers the player afterward.
        player.wall.easyWallJump = true;
        Frames(1);
        Touch.Press("Left");
        Seconds(0.3f);
        Touch.Press("Jump");
        Frames(1);
        Touch.Release("Left");
        Assert.Equal(CharacterState.WALL_JUMPING, player.State);
        // The push-away override must carry the player off the wall, not back into it.
        float x = At.x;
        Seconds(0.15f);
        // 0.15 s later the player must be more than 0.3 to the right of where the jump began.
        Assert.True(At.x > x + 0.3f, x + " to " + At.x);
    }

    [Fact]
    public void P15_Rule_StateOrder()
    {
        Build();
        Frames(1);
        Touch.Press("Right");
        Seconds(0.5f);
        Assert.Equal(CharacterState.RUNNING, player.State);
        Touch.Press("Jump");
        Touch.Release("Jump");
        // A jump beats running, falling beats airborne, stunned beats the rest.
        Frames(1);
        Assert.Equal(CharacterState.JUMPING, player.State);
        Frames(1);
        Assert.Equal(CharacterState.AIRBORNE, player.State);
        // The wait ends once downward speed passes 2, the point after which FALLING is expected in
        // place of AIRBORNE.
        Until(() => player.Velocity.y < -2f, 1f);
        Frames(1);
        Assert.Equal(CharacterState.FALLING, player.State);
        player.Stun(0.2f);
        Frames(1);
        Assert.Equal(CharacterState.STUNNED, player.State);
    }
}
