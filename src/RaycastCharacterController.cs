/*
 * Drives a 2D platformer character with raycasts instead of physics bodies. Each LateUpdate reads
 * an input component, moves the transform horizontally and then vertically, and pushes it back out
 * of whatever the side, feet and head rays report. The movement methods share frame state through
 * private fields: velocity, jump count, climbing, crouch, ledge-hang and wall-jump flags, and
 * their timers. Because of that, call order matters: crouch runs before X, X before Y, and a
 * ledge-hang or ladder-top sequence replaces normal movement while it runs. States requested
 * during a frame go through the State setter, which keeps the highest-valued one, and
 * UpdateAnimation commits that state and raises CharacterAnimationEvent, while shooting, dashing
 * and shielding spend energy held on a SimpleHealth component.
 */
using System;
using UnityEngine;
using System.Collections;



/// <summary>
/// Relies on the feet, head and side arrays being filled, a SimpleHealth on the same object,
/// ShieldShots carrying a ShieldShot, and a main camera for Start to query.
/// </summary>
public class RaycastCharacterController : MonoBehaviour
{
    /// <summary>
    /// Feet rays decide grounding, landing offsets, slope angles and ladder contact; any entry with
    /// no transform receives this object's transform in Awake.
    /// </summary>
    public RaycastCollider[] feetColliders;
    public RaycastCollider[] headColliders;
    /// <summary>
    /// Side rays each carry a LEFT or RIGHT direction; the highest ray of each direction is also
    /// used for ledge and wall detection.
    /// </summary>
    public RaycastCollider[] sides;


    public MovementDetails movement;
    public JumpDetails jump;
    public WallDetails wall;
    public SlopeDetails slopes;
    public ClimbDetails climbing;
    public LedgeDetails ledgeHanging;
    public CrouchDetails crouch;
    public SwimDetails swimming;

    /// <summary>
    /// Chooses which axis keeps moving while stunTimer runs: NONE lets both run,
    /// STOP_INPUT_AND_Y_MOVEMENT still runs X, STOP_INPUT_AND_X_MOVEMENT still runs Y; input is
    /// zeroed in either case.
    /// </summary>
    public StunType stun;

    /// <summary>
    /// Upper bound on the movement step; FrameTime returns the smaller of this and Time.deltaTime.
    /// </summary>
    public static float maxFrameTime = 0.033f;


    /// <summary>
    /// Layer indices, not masks; each becomes a mask with 1 &lt;&lt; layer before raycasting, so
    /// layer 8 gives 256.
    /// </summary>
    public int backgroundLayer;
    public int passThroughLayer;
    public int climableLayer;

    /// <summary>
    /// When true, UpdateAnimation raises the event on every frame that requested a state, even if
    /// that state did not change.
    /// </summary>
    public bool sendAnimationEventsEachFrame = false;

    public delegate void CharacterControllerEventDelegate(CharacterState state, CharacterState previousState);

    /// <summary>
    /// Raised from UpdateAnimation with the newly committed state and the state it replaced.
    /// </summary>
    public event CharacterControllerEventDelegate CharacterAnimationEvent;

    public GameObject Shot;
    /// <summary>
    /// Counts down at half of real time in LateUpdate; a shot needs it at or below zero and then
    /// resets it to shotTime, so shotTime 1 gives two seconds between shots.
    /// </summary>
    private float shotTimer = 0.0f;
    public float shotTime = 1.0f;

    /// <summary>
    /// Uses the same half-rate countdown as shotTimer, so with dashTime 3 a dash becomes available
    /// again after six seconds.
    /// </summary>
    public float dashTimer = 3.0f;
    public float dashTime = 3.0f;

    /// <summary>
    /// Last facing sign. CurrentDirection writes it whenever input or velocity has a sign and
    /// returns it when neither does.
    /// </summary>
    public float lastFace = 1;

    /// <summary>
    /// A dash or shield needs energy strictly above its cost, and the cost is cast to int before
    /// subtracting, so a cost of 4.5 would remove 4.
    /// </summary>
    public float costDash = 5.0f;
    public float costShield = 4.0f;

    public AudioClip stunsound;
    public AudioClip diesound;
    public AudioClip respawnsound;

    /// <summary>
    /// Overrides ground drag only until the end of the next MoveInXDirection, which resets
    /// currentDrag to movement.drag.
    /// </summary>
    public void SetDrag(float drag)
    {
        currentDrag = drag;
    }
    #region private variables
    /// <summary>
    /// Start replaces this with either the touch controller or the local input component, so a
    /// value set in the inspector does not last.
    /// </summary>
    public RaycastCharacterInput characterInput;
    /// <summary>
    /// When assigned, it supplies CurrentDirection outright and is updated after each normal
    /// movement frame.
    /// </summary>
    public DirectionChecker directionChecker;
    // Parents
    private Platform myParent;

    private Transform myTransform;
    // Frame Time Calculated in LateUpdate
    protected float frameTime;
    /// <summary>
    /// Units per second; MoveInXDirection consumes x and MoveInYDirection consumes y, each
    /// translating by velocity times frameTime.
    /// </summary>
    private Vector3 velocity;
    // Other.. Fairly Self-Explanatory
    private int jumpCount;
    /// <summary>
    /// Time the jump button has been held during the current jump; setting it to jump.jumpHeldTime
    /// ends the held boost.
    /// </summary>
    private float jumpHeldTimer;
    /// <summary>
    /// Cooldown after a jump or swim stroke; while it is positive it blocks another ground jump, a
    /// swim stroke, ladder grabbing and the jumpCount reset.
    /// </summary>
    private float jumpButtonTimer;
    private float fallingTime;

    // If on ice for example, drag is decreased
    private float currentDrag;
    // Keep track of climbing, stick to side 
    private bool startedClimbing;
    /// <summary>
    /// While positive, feet rays leave out the pass-through and climbable layers, so the character
    /// drops through them.
    /// </summary>
    private float fallThroughTimer;
    private bool isLedgeHanging;
    /// <summary>
    /// Ledge sequence: TRANSITION moves to the hang point, HANG waits for input, CLIMBING waits
    /// climbTime, and FINISHED moves onto the ledge.
    /// </summary>
    private LedgeHangingState ledgeHangState;
    /// <summary>
    /// Also reused by DoLadderTop for its animation waits.
    /// </summary>
    private float ledgeHangTimer;
    private Vector3 ledgeHangOriginalPosition;
    private Vector3 ledgeHangGoalPosition;
    private RC_Direction ledgeHangDirection;
    /// <summary>
    /// Slot 0 holds the highest RIGHT side ray and slot 1 the highest LEFT; ledge and wall
    /// detection use only these two.
    /// </summary>
    private RaycastCollider[] highestSideColliders;
    /// <summary>
    /// While positive, MoveInYDirection skips the ground check, so a dropped ledge is not landed on
    /// again at once.
    /// </summary>
    private float ledgeDropTimer;
    private bool isLadderTopClimbing;
    private LadderTopState ladderTopClimbState;
    /// <summary>
    /// Direction of the last push out of a wall: LEFT means the wall was on the left, so a wall
    /// jump goes right.
    /// </summary>
    private RC_Direction wallJumpDirection;
    /// <summary>
    /// Window after wall contact in which jump and away-input, pressed in either order, trigger a
    /// wall jump.
    /// </summary>
    private float wallJumpTimer;
    private bool isWallHolding;
    private bool isWallSliding;
    private RC_Direction wallSlideDirection;
    /// <summary>
    /// While positive, MoveInXDirection replaces input with half strength pointing away from the
    /// last wall.
    /// </summary>
    private float oppositeDirectionTimer;
    private bool hasPressedDirectionForWallJump;
    private bool hasPressedJumpForWallJump;
    private bool isClimbingUpOrDown;
    /// <summary>
    /// While positive, STUNNED is requested each frame and input is ignored; StunType decides which
    /// axes still move.
    /// </summary>
    protected float stunTimer;
    private bool isCrouching;
    private bool isCrouchSliding;
    private float crouchSlideDrag;
    private int groundedFeet;
    /// <summary>
    /// Committed state from the last UpdateAnimation; potentialState collects this frame's requests
    /// and previousState holds the state before the last change.
    /// </summary>
    private CharacterState state;
    private CharacterState potentialState;
    private CharacterState previousState;
    /// <summary>
    /// Set by ForceSetCharacterState to lock potentialState until UpdateAnimation clears it.
    /// </summary>
    private bool characterStateForced;
    /// <summary>
    /// Control of the ladder just dismounted; autoStick will not grab a ladder with this control
    /// until it is cleared by landing or by starting a climb.
    /// </summary>
    private LadderControl dismounting;
    /// <summary>
    /// Tag of the wall hit by the wall ray at its edge offset; it is compared with wall.wallJumpTag
    /// before a wall jump.
    /// </summary>
    private string currentWallTag;

    /// <summary>
    /// Static, so every instance shares one respawn point.
    /// </summary>
    public static Vector3 RespawnPoint;
    public SimpleHealth SH;

    public bool touchingAnything = false;
    /// <summary>
    /// Awake sets this to true, and it becomes false once a shot is fired.
    /// </summary>
    public bool NoShot = false;

    public GameObject ShieldShots;
    /// <summary>
    /// Cached from ShieldShots in Start; its shieldisON flag blocks a second shield while one is
    /// active.
    /// </summary>
    private ShieldShot shieldShot;

    /// <summary>
    /// When false, LateUpdate does nothing: no movement, no timers and no state commit.
    /// </summary>
    public bool controllerActive = true;

    public bool hasUnlockedBarrier;
    public bool hasUnlockedDash;

    public bool startfacingLeft;

    #endregion

    #region public variables
    /// <summary>
    /// Extra ray length used by the grounded check in LateUpdate and by the airborne test in
    /// MoveInYDirection.
    /// </summary>
    public float groundedLookAhead = 0.25f;
    /// <summary>
    /// A horizontal speed at or below this counts as standing still when the ground state is
    /// chosen.
    /// </summary>
    public float maxSpeedForIdle = 0.1f;


    public bool IsClimbingUpOrDown
    {
        get { return isClimbingUpOrDown; }
    }

    /// <summary>
    /// Exposed as a Vector2, so assigning through this property sets the z component to zero.
    /// </summary>
    public Vector2 Velocity
    {
        get { return velocity; }
        set { velocity = value; }
    }


    public bool StartedClimbing
    {
        get { return startedClimbing; }
    }

    /// <summary>
    /// Drops any parent and records the ladder's control, so autoStick in MoveInYDirection will not
    /// grab that ladder again straight away.
    /// </summary>
    public void Dismount(Ladder ladder)
    {
        Unparent();

        dismounting = ladder.control;
        startedClimbing = false;
    }

    /// <summary>
    /// Returns false and changes nothing when a different platform is the current parent.
    /// </summary>
    public bool Unparent(Platform platform)
    {
        if (myParent == platform)
        {
            myParent = null;

            myTransform.parent = null;

            return true;
        }

        return false;
    }

    public CharacterState State
    {
        get { return state; }
        // Only ever raises potentialState: a request with a lower enum value than one already made
        // this frame is dropped, so enum order decides priority, not call order. All requests are
        // ignored after a forced state.
        private set
        {
            if (!characterStateForced && value > potentialState)
            {
                potentialState = value;
            }
        }
    }

    /// <summary>
    /// The forced state beats every request made until the next UpdateAnimation, which releases the
    /// lock.
    /// </summary>
    public void ForceSetCharacterState(CharacterState state)
    {
        potentialState = state;
        characterStateForced = true;
    }

    /// <summary>
    /// True when any feet ray hits the background, pass-through or, optionally, climbable layer
    /// within offset beyond its length; layers 8, 9 and 10, for example, give the mask 256 | 512 |
    /// 1024 = 1792.
    /// </summary>
    public bool IsGrounded(float offset, bool includeClimables = true)
    {
        foreach (RaycastCollider collider in feetColliders)
        {
            if (collider.IsColliding((1 << backgroundLayer) | (1 << passThroughLayer) | (includeClimables ? (1 << climableLayer) : 0), offset))
            {
                return true;
            }
        }

        return false;
    }

    public Platform MyParent
    {
        get { return myParent; }
    }

    public float FallThroughTimer
    {
        get { return fallThroughTimer; }
        set { fallThroughTimer = value; }
    }

    /// <summary>
    /// Priority order is the direction checker, then the ledge being hung on, then the input sign,
    /// then the velocity sign, then lastFace. Reading this property also updates lastFace, so every
    /// caller refreshes facing as a side effect.
    /// </summary>
    public int CurrentDirection
    {
        get
        {
            if (directionChecker != null)
            {
                return directionChecker.CurrentDirection;
            }

            if (isLedgeHanging)
            {
                if (ledgeHangDirection == RC_Direction.RIGHT)
                {
                    return 1;
                }
                else if (ledgeHangDirection == RC_Direction.LEFT)
                {
                    return -1;
                }
            }

            if (characterInput.x > 0)
            {
                lastFace = 1;
                return 1;
            }
            else if (characterInput.x < 0)
            {
                lastFace = -1;
                return -1;
            }

            if (velocity.x > 0)
            {
                lastFace = 1;
                return 1;
            }
            else if (velocity.x < 0)
            {
                lastFace = -1;
                return -1;
            }

            return (int)lastFace;
        }
    }
    #endregion

    /// <summary>
    /// Clamps long frames: after a 0.1 second hitch the character moves by only 0.033 seconds'
    /// worth of velocity in that step.
    /// </summary>
    public static float FrameTime
    {
        get { return Mathf.Min(Time.deltaTime, maxFrameTime); }
    }

    public int GroundedFeetCount
    {
        get { return groundedFeet; }
    }

    /// <summary>
    /// Mirrors every ray across the character's x axis to change facing; calling it twice restores
    /// the original layout.
    /// </summary>
    public void SwitchColliders()
    {
        foreach (var collider in headColliders)
        {
            collider.offset = new Vector3(collider.offset.x * -1, collider.offset.y, collider.offset.z);
        }

        foreach (var collider in feetColliders)
        {
            collider.offset = new Vector3(collider.offset.x * -1, collider.offset.y, collider.offset.z);
        }

        foreach (var collider in sides)
        {
            collider.offset = new Vector3(collider.offset.x * -1, collider.offset.y, collider.offset.z);

            if (collider.direction == RC_Direction.LEFT)
            {
                collider.direction = RC_Direction.RIGHT;
            }
            else if (collider.direction == RC_Direction.RIGHT)
            {
                collider.direction = RC_Direction.LEFT;
            }
        }

        // Swapped once, after every side ray has turned, so slot 0 holds the right-facing ray again.
        RaycastCollider temp = highestSideColliders[0];
        highestSideColliders[0] = highestSideColliders[1];
        highestSideColliders[1] = temp;

        // The hang offset is mirrored as well, but only when ledge hanging is enabled.
        if (ledgeHanging.canLedgeHang)
        {
            ledgeHanging.hangOffset = new Vector3(ledgeHanging.hangOffset.x * -1, ledgeHanging.hangOffset.y, 0);
        }
    }

    /// <summary>
    /// Restarts the stun at the given length rather than adding to it, and drops any ledge hang so
    /// that normal movement, and with it the stun, applies.
    /// </summary>
    public void Stun(float stunTime)
    {
        // The sound plays only when the object's name equals this literal.
        if (this.gameObject.name == "Teddy_main")
        {
            this.GetComponent<AudioSource>().PlayOneShot(stunsound);
        }
        stunTimer = stunTime;
        isLedgeHanging = false;
    }

    public bool IsLedgeHanging
    {
        get { return isLedgeHanging; }
    }

    public RC_Direction LedgeHangDirection
    {
        get { return ledgeHangDirection; }
    }

    public bool IsSwimming { get; set; }

    #region private functions

    /// <summary>
    /// Prepares ray transforms and the highest side rays; SwitchColliders and MoveInXDirection
    /// index highestSideColliders, so this must run before them.
    /// </summary>
    void Awake()
    {
        myTransform = transform;
        velocity = Vector3.zero;
        currentDrag = movement.drag;
        SH = GetComponent<SimpleHealth>();
        // Starting facing depends on the loaded scene index.
        if (Application.loadedLevel == 7)
        {
            lastFace = -1;
        }
        else
        {
            lastFace = 1;
        }
        NoShot = true;



        if (feetColliders != null)
        {
            foreach (var feetCollider in feetColliders)
            {
                if (feetCollider.transform == null)
                {
                    feetCollider.transform = transform;
                }
            }
        }

        if (headColliders != null)
        {
            foreach (var headCollider in headColliders)
            {
                if (headCollider.transform == null)
                {
                    headCollider.transform = transform;
                }
            }
        }

        if (sides != null)
        {
            // Running maximum of offset.y for each direction, seeded low; a later ray replaces the
            // current one only when it is strictly higher, so ties keep the earlier ray.
            float[] highestYs = new float[] { -9999, -9999 };
            highestSideColliders = new RaycastCollider[2];

            foreach (var sideCollider in sides)
            {
                if (sideCollider.transform == null)
                {
                    sideCollider.transform = transform;
                }

                if (sideCollider.direction == RC_Direction.RIGHT && sideCollider.offset.y > highestYs[0])
                {
                    highestSideColliders[0] = sideCollider;
                    highestYs[0] = sideCollider.offset.y;
                }
                else if (sideCollider.direction == RC_Direction.LEFT && sideCollider.offset.y > highestYs[1])
                {
                    highestSideColliders[1] = sideCollider;
                    highestYs[1] = sideCollider.offset.y;
                }
            }
        }
    }

    /// <summary>
    /// Chooses the input source from a saved bool: the touch controller under the main camera, or
    /// this object's SimpleCharacterInput after the on-screen buttons are disabled.
    /// </summary>
    void Start()
    {
        if (ES2.Load<bool>("ntmcdata.amz?tag=ShowOnScreen") == true)
        {
            characterInput = Camera.main.GetComponentInChildren<TouchController>();
        }
        else
        {
            Camera.main.GetComponent<MenuController>().DisableControllerButtons();
            characterInput = GetComponent<SimpleCharacterInput>();
        }

        SH = GetComponent<SimpleHealth>();
        shieldShot = ShieldShots.GetComponent<ShieldShot>();
    }

    public void RespawnVec3(Vector3 lastpoint)
    {
        RespawnPoint = lastpoint;
    }

    /// <summary>
    /// Runs once per frame after every Update, so input read here is already current for the frame.
    /// </summary>
    void LateUpdate()
    {
        frameTime = FrameTime;

        if (controllerActive == true)
        {

            // Computed once before movement and passed to both axis methods, so both see the
            // position from before this frame's moves.
            bool grounded = IsGrounded(groundedLookAhead);

            if (grounded)
            {
                fallingTime = 0;
            }
            else
            {
                fallingTime += frameTime;
            }

            // Firing needs the button press, a spent shotTimer and positive energy.
            if (characterInput.shootButtonDown && shotTimer <= 0 && SH.energy > 0)
            {
                NoShot = false;
                Shooter();
                shotTimer = shotTime;
            }

            if (characterInput.dashButtonDown && dashTimer <= 0 && SH.energy > costDash && hasUnlockedDash)
            {
                Dash();
                dashTimer = dashTime;
            }

            if (characterInput.shieldButtonDown && SH.energy > costShield && !shieldShot.shieldisON && hasUnlockedBarrier)
            {
                Shielder();
            }

            // Counts down the window after a ledge drop that stops MoveInYDirection snapping to
            // ground.
            if (ledgeDropTimer > 0)
            {
                ledgeDropTimer -= frameTime;
            }

            // Each stunned frame requests STUNNED, which wins only if no higher-valued state is
            // requested.
            if (stunTimer > 0)
            {
                stunTimer -= frameTime;
                State = CharacterState.STUNNED;
            }

            // While a ledge-hang or ladder-top sequence is active it takes over completely: no
            // crouch, axis movement or gravity runs.
            if (ledgeHanging.canLedgeHang && isLedgeHanging)
            {
                DoLedgeHang();
            }
            else if (climbing.allowClimbing && isLadderTopClimbing)
            {
                DoLadderTop();
            }
            else
            {
                // Crouch is evaluated only when not stunned.
                if (crouch.canCrouch && stunTimer <= 0)
                {
                    DoCrouch();
                }

                // X runs unless a stun is active whose StunType freezes X.
                if (stunTimer <= 0 || stun == StunType.NONE || stun == StunType.STOP_INPUT_AND_Y_MOVEMENT)
                {
                    MoveInXDirection(grounded);
                }

                // Checked again because MoveInXDirection may have just started a ledge hang; the Y
                // pass is then skipped, so gravity does not pull the character off the grab.
                if (!isLedgeHanging)
                {
                    if (stunTimer <= 0 || stun == StunType.NONE || stun == StunType.STOP_INPUT_AND_X_MOVEMENT)
                    {
                        MoveInYDirection(grounded);
                    }
                }

                if (directionChecker != null)
                {
                    directionChecker.UpdateDirection(this);
                }
            }


            // Commits the winning state on sequence frames as well as on normal ones.
            UpdateAnimation();


            // These timers use unclamped Time.deltaTime at half rate, unlike the movement timers.
            shotTimer -= 0.5f * Time.deltaTime;
            dashTimer -= 0.5f * Time.deltaTime;
        }
    }

    /// <summary>
    /// Clears the force lock, then commits potentialState if it changed, or on every frame when
    /// sendAnimationEventsEachFrame is set. A frame with no request (NONE) keeps the old state, and
    /// potentialState is reset so the next frame starts empty.
    /// </summary>
    protected void UpdateAnimation()
    {
        characterStateForced = false;

        if (sendAnimationEventsEachFrame || potentialState != state)
        {
            if (potentialState != CharacterState.NONE)
            {
                previousState = state;
                state = potentialState;

                if (CharacterAnimationEvent != null)
                {
                    CharacterAnimationEvent(state, previousState);
                }
            }
        }

        potentialState = CharacterState.NONE;
    }

    /// <summary>
    /// Editor preview of all rays; it also fills in missing ray transforms so the rays can be drawn
    /// before Awake has run.
    /// </summary>
    void OnDrawGizmos()
    {
        if (feetColliders != null)
        {
            foreach (var feetCollider in feetColliders)
            {
                if (feetCollider.transform == null)
                {
                    feetCollider.transform = transform;
                }

                feetCollider.DrawRayCast();
            }
        }

        if (headColliders != null)
        {
            foreach (var headCollider in headColliders)
            {
                if (headCollider.transform == null)
                {
                    headCollider.transform = transform;
                }

                headCollider.DrawRayCast();
            }
        }

        if (sides != null)
        {
            foreach (var sideCollider in sides)
            {
                if (sideCollider.transform == null)
                {
                    sideCollider.transform = transform;
                }


                sideCollider.DrawRayCast();
            }
        }
    }


    /// <summary>
    /// Builds velocity.x from input using the configured movement style and translates by it. It
    /// then resolves the side rays: pushing out of walls, detecting ledge grabs and wall slides,
    /// triggering Platform actions, and requesting the ground movement state.
    /// </summary>
    protected void MoveInXDirection(bool grounded)
    {
        float x = characterInput.x;

        if (stunTimer > 0)
        {
            x = 0;
        }

        if (isCrouching)
        {
            x = 0;
        }



        // Drag becomes a per-step multiplier, so drag 5 at frameTime 0.02 gives 0.9. Air drag
        // replaces ground drag, crouch-slide drag replaces both, and a negative result is clamped
        // to 0.
        float dragFactor = 1 - this.currentDrag * frameTime;

        if (jumpCount > 0 || !grounded)
        {
            dragFactor = 1 - jump.drag * frameTime;
        }

        if (isCrouchSliding)
        {
            dragFactor = 1 - crouchSlideDrag * frameTime;
        }

        if (dragFactor < 0)
        {
            dragFactor = 0;
        }


        // After a wall or ledge jump, input is replaced with half strength away from the wall
        // until oppositeDirectionTimer runs out.
        if (wall.canWallJump && oppositeDirectionTimer > 0)
        {
            oppositeDirectionTimer -= frameTime;

            if (wallJumpDirection == RC_Direction.RIGHT)
            {
                x = -0.5f;
            }
            else if (wallJumpDirection == RC_Direction.LEFT)
            {
                x = .5f;
            }
        }



        // Move
        if (x != 0 && (myParent == null || !myParent.overrideX) && (!grounded || !IsSwimming || swimming.canRun))
        {
            // Walk speed applies in the air, during a jump and for partial analog input: x 0.6
            // walks on the ground, while x 1 runs.
            bool moveAtWalkSpeed = false;

            if (jumpCount > 0 || !grounded || (x > 0 && x < 1) || (x < 0 && x > -1))
            {
                moveAtWalkSpeed = true;
            }

            // Non-digital styles with jumpAtRunSpeed keep run speed in the air.
            if (movement.movementStyle != MovementStyle.DIGITAL && movement.jumpAtRunSpeed)
            {
                if (jumpCount > 0 || !grounded)
                {
                    moveAtWalkSpeed = false;
                }
            }

            switch (movement.movementStyle)
            {
                #region Physics Like
                case MovementStyle.PHYSICS_LIKE:

                    // Acceleration integrates input: acceleration 20, x 1 and frameTime 0.02 add
                    // 0.4, reduced by water resistance when swimming.
                    float newVelocity = this.velocity.x + frameTime * movement.acceleration * x * (IsSwimming ? (1f - swimming.waterResistance.x) : 1f);

                    if (climbing.allowClimbing && startedClimbing)
                    {
                        this.velocity.x = newVelocity;

                        if (this.velocity.x > climbing.horizontalSpeed)
                        {
                            this.velocity.x = climbing.horizontalSpeed;
                        }

                        if (this.velocity.x < -1 * climbing.horizontalSpeed)
                        {
                            this.velocity.x = -1 * climbing.horizontalSpeed;
                        }
                    }
                    else if (moveAtWalkSpeed)
                    {
                        // When already faster than walk speed in the input direction, such as on
                        // landing from a run, speed decays by drag but does not drop below walk
                        // speed.
                        if ((this.velocity.x > movement.walkSpeed && x >= 0) || (this.velocity.x < movement.walkSpeed * -1 && x <= 0))
                        {
                            this.velocity.x *= dragFactor;

                            if (this.velocity.x < movement.walkSpeed && x >= 0)
                            {
                                this.velocity.x = movement.walkSpeed * (IsSwimming ? (1f - swimming.waterResistance.x) : 1f);
                            }
                            else if (this.velocity.x > movement.walkSpeed * -1 && x <= 0)
                            {
                                this.velocity.x = movement.walkSpeed * -1 * (IsSwimming ? (1f - swimming.waterResistance.x) : 1f);
                            }
                        }
                        else
                        {
                            this.velocity.x = newVelocity;

                            if (this.velocity.x > movement.walkSpeed)
                            {
                                this.velocity.x = movement.walkSpeed * (IsSwimming ? (1f - swimming.waterResistance.x) : 1f);
                            }

                            if (this.velocity.x < -1 * movement.walkSpeed)
                            {
                                this.velocity.x = -1 * movement.walkSpeed * (IsSwimming ? (1f - swimming.waterResistance.x) : 1f);
                            }
                        }
                    }
                    else
                    {
                        // Clamped to run speed; the swimming factor applies only when the clamp
                        // takes effect.
                        this.velocity.x = newVelocity;

                        if (this.velocity.x > movement.runSpeed)
                        {
                            this.velocity.x = movement.runSpeed * (IsSwimming ? (1f - swimming.waterResistance.x) : 1f);
                        }

                        if (this.velocity.x < -1 * movement.runSpeed)
                        {
                            this.velocity.x = -1 * movement.runSpeed * (IsSwimming ? (1f - swimming.waterResistance.x) : 1f);
                        }
                    }

                    break;
                #endregion
                #region Digital

                case MovementStyle.DIGITAL:

                    if (climbing.allowClimbing && startedClimbing)
                    {
                        // Digital styles take only the sign of x, and any non-positive x counts
                        // as left. That is reachable only because x != 0 here. x, not the raw
                        // input, so the wall-jump override keeps pushing away from the wall.
                        velocity.x = (x > 0 ? 1 : -1) * climbing.horizontalSpeed;
                    }
                    else if (moveAtWalkSpeed)
                    {
                        velocity.x = (x > 0 ? 1 : -1) * movement.walkSpeed * (IsSwimming ? (1f - swimming.waterResistance.x) : 1f);
                    }
                    else
                    {
                        velocity.x = (x > 0 ? 1 : -1) * movement.runSpeed * (IsSwimming ? (1f - swimming.waterResistance.x) : 1f);
                    }

                    break;
                #endregion
                #region Digital with Slide

                case MovementStyle.DIGITAL_WITH_SLIDE:

                    if (climbing.allowClimbing && startedClimbing)
                    {
                        velocity.x = (x > 0 ? 1 : -1) * climbing.horizontalSpeed;
                    }
                    else if (moveAtWalkSpeed)
                    {
                        velocity.x = (x > 0 ? 1 : -1) * movement.walkSpeed * (IsSwimming ? (1f - swimming.waterResistance.x) : 1f);
                    }
                    else
                    {
                        velocity.x = (x > 0 ? 1 : -1) * movement.runSpeed * (IsSwimming ? (1f - swimming.waterResistance.x) : 1f);
                    }

                    break;
                #endregion
            }
        }
        else
        {
            // Without input, PHYSICS_LIKE and DIGITAL_WITH_SLIDE decay by drag while DIGITAL stops
            // at once.
            switch (movement.movementStyle)
            {
                #region Physics Like
                case MovementStyle.PHYSICS_LIKE:

                    velocity.x *= dragFactor;

                    break;
                #endregion


                #region Digital

                case MovementStyle.DIGITAL:

                    velocity.x = 0;

                    break;
                #endregion
                #region Digital with Slide

                case MovementStyle.DIGITAL_WITH_SLIDE:

                    velocity.x *= dragFactor;

                    break;
                    #endregion
            }
        }



        // Motion past the skin size in either direction translates, unless the parent overrides x.
        if ((myParent == null || !myParent.overrideX) && (velocity.x > movement.skinSize || velocity.x * -1 > movement.skinSize))
        {
            myTransform.Translate(velocity.x * frameTime, 0, 0);
        }


        // Signed push-out along x; the largest penetration among the side rays wins.
        float sideOffset = 0;


        // Counts hits from the two highest side rays; a ledge grab requires exactly one, meaning a
        // wall on one side only.
        int numHits = 0;

        Collider wallSlideCollider = null;

        RaycastCollider detectedSideCollider = null;

        int numWallHits = 0;

        RaycastCollider detectedWallCollider = null;

        isWallSliding = false;
        isWallHolding = false;


        for (int i = 0; i < sides.Length; i++)
        {
            // When crouching with height reduction, rays above the lowered head are left out.
            if (isCrouching && crouch.useHeightReduction && sides[i].offset.y > crouch.ignoredSideCollidersHigherThan)
            {
                continue;
            }


            float additionalDistance = 0;

            // Rays are lengthened while not rising so auto-grab can reach ledges; otherwise they
            // are lengthened by the wall-slide reach.
            if (ledgeHanging.autoGrab && velocity.y <= 0)
            {
                additionalDistance = ledgeHanging.autoGrabDistance;
            }
            else if (wall.canWallSlide)
            {
                additionalDistance = wall.wallSlideAdditionalDistance;
            }

            RaycastHit hit = sides[i].GetCollision(1 << backgroundLayer, additionalDistance);

            if (hit.collider != null)
            {
                // A background hit on any side ray ends a running air dash.
                StopCoroutine ("AirDashStart");
                #region Detect Side Ledge

                // Ledge candidates are gathered only while airborne and not rising.
                if (ledgeHanging.canLedgeHang && !grounded && velocity.y <= 0)
                {
                    if (sides[i].direction == RC_Direction.RIGHT)
                    {
                        if (sides[i] == highestSideColliders[1] || sides[i] == highestSideColliders[0])
                        {
                            numHits++;
                            ledgeHangDirection = RC_Direction.RIGHT;
                            wallSlideCollider = hit.collider;

                            if (sides[i] == highestSideColliders[1])
                            {
                                detectedSideCollider = highestSideColliders[1];
                            }
                            else
                            {
                                detectedSideCollider = highestSideColliders[0];
                            }
                        }
                    }
                    else if (sides[i].direction == RC_Direction.LEFT)
                    {
                        if (sides[i] == highestSideColliders[1] || sides[i] == highestSideColliders[0])
                        {
                            numHits++;
                            ledgeHangDirection = RC_Direction.LEFT;
                            wallSlideCollider = hit.collider;
                            if (sides[i] == highestSideColliders[1])
                            {
                                detectedSideCollider = highestSideColliders[1];
                            }
                            else
                            {
                                detectedSideCollider = highestSideColliders[0];
                            }
                        }
                    }
                }

                #endregion


                #region Detect Wall Slide or Wall Jump
                if (wall.canWallSlide || wall.canWallJump)
                {
                    if (!grounded)
                    {
                        if (sides[i] == highestSideColliders[1] || sides[i] == highestSideColliders[0])
                        {
                            // A wall counts for holding only within the ray length plus the slide
                            // reach, even when auto-grab made the ray longer.
                            if (hit.distance <= sides[i].distance + wall.wallSlideAdditionalDistance)
                            {
                                numWallHits++;
                                wallSlideDirection = sides[i].direction;

                                if (sides[i] == highestSideColliders[1])
                                {
                                    detectedWallCollider = highestSideColliders[1];
                                }
                                else
                                {
                                    detectedWallCollider = highestSideColliders[0];
                                }
                            }
                        }
                    }
                }
                #endregion
                // Platforms react only to contact within the ray length plus the skin size.
                if (hit.distance <= sides[i].distance + movement.skinSize)
                {
                    Platform platform = hit.collider.gameObject.GetComponent<Platform>();

                    if (platform != null)
                    {
                        platform.DoAction(sides[i], this);
                    }
                }
            }


            if (hit.distance <= sides[i].distance)
            {


                // Penetration times the wall normal: a 0.5 ray hitting at 0.3 with normal (-1,0,0)
                // gives -0.2, a push to the left.
                float normal = (hit.normal * (sides[i].distance - hit.distance)).x;

                // Keeps whichever value has the larger magnitude.
                if (normal > Mathf.Abs(sideOffset) || normal * -1 > Mathf.Abs(sideOffset))
                {
                    sideOffset = normal;
                }
            }
        }


        #region Grab Ledge or Wall Slide
        // A ledge grab needs exactly one side hit and no swimming.
        if (ledgeHanging.canLedgeHang && numHits == 1 && !IsSwimming)
        {
            bool disallowGrab = false;

            if (ledgeHangDirection == RC_Direction.LEFT)
            {
                // With grabOnlyInFacingDirection set, a left ledge needs the character facing
                // left.
                if (ledgeHanging.grabOnlyInFacingDirection && CurrentDirection >= 0)
                {
                    disallowGrab = true;
                }

                // A hit from the ray shifted by edgeDetectionOffset means the wall continues
                // upward, so there is no ledge to grab.
                if (detectedSideCollider.IsColliding(1 << backgroundLayer, ledgeHanging.edgeDetectionOffset.x + ledgeHanging.autoGrabDistance, ledgeHanging.edgeDetectionOffset.y))
                {
                    disallowGrab = true;
                }

                if (!disallowGrab)
                {
                    // Grab window: the wall top must lie within graspLeeway of the ray height plus
                    // graspPoint. With y 2, ray offset 0.5, graspPoint 0.2 and leeway 0.1, tops
                    // between 2.6 and 2.8 are accepted.
                    if (wallSlideCollider.bounds.max.y < myTransform.position.y + detectedSideCollider.offset.y + ledgeHanging.graspPoint + ledgeHanging.graspLeeway)
                    {
                        if (wallSlideCollider.bounds.max.y > myTransform.position.y + detectedSideCollider.offset.y + ledgeHanging.graspPoint - ledgeHanging.graspLeeway)
                        {
                            isLedgeHanging = true;
                            jumpCount = 2;
                            ledgeHangState = LedgeHangingState.TRANSITION;
                            ledgeHangTimer = 0;
                            ledgeHangOriginalPosition = myTransform.position;
                            // The hang target is a left wall's top-right corner shifted by
                            // hangOffset; jumpCount 2 rules out a double jump from the hang.
                            ledgeHangGoalPosition = ledgeHanging.hangOffset + new Vector3(wallSlideCollider.bounds.max.x, wallSlideCollider.bounds.max.y, myTransform.position.z);

                            Platform platform = wallSlideCollider.gameObject.GetComponent<Platform>();

                            if (platform != null)
                            {
                                Transform parent = platform.ParentOnStand(this);

                                if (parent != null)
                                {
                                    myParent = platform;

                                    if (myTransform.parent != parent)
                                    {
                                        myTransform.parent = parent;
                                    }

                                    // A moving platform's travel over the transition time is added
                                    // to the goal, so the character arrives where the ledge will
                                    // be.
                                    ledgeHangGoalPosition += platform.velocity * ledgeHanging.transitionTime;
                                }
                                else if (myParent is Ladder)
                                {
                                    // Grabbing the ledge of a platform that does not carry the
                                    // character takes it off a ladder.
                                    Unparent();
                                }
                            }
                        }
                    }
                }
            }
            else if (ledgeHangDirection == RC_Direction.RIGHT)
            {
                if (ledgeHanging.grabOnlyInFacingDirection && CurrentDirection <= 0)
                {
                    disallowGrab = true;
                }

                if (detectedSideCollider.IsColliding(1 << backgroundLayer, ledgeHanging.edgeDetectionOffset.x + ledgeHanging.autoGrabDistance, ledgeHanging.edgeDetectionOffset.y))
                {
                    disallowGrab = true;
                }
                if (!disallowGrab)
                {
                    if (wallSlideCollider.bounds.max.y < myTransform.position.y + detectedSideCollider.offset.y + ledgeHanging.graspPoint + ledgeHanging.graspLeeway)
                    {
                        if (wallSlideCollider.bounds.max.y > myTransform.position.y + detectedSideCollider.offset.y + ledgeHanging.graspPoint - ledgeHanging.graspLeeway)
                        {
                            isLedgeHanging = true;
                            jumpCount = 2;
                            ledgeHangState = LedgeHangingState.TRANSITION;
                            ledgeHangTimer = 0;
                            ledgeHangOriginalPosition = myTransform.position;
                            // A right wall uses its top-left corner instead.
                            ledgeHangGoalPosition = ledgeHanging.hangOffset + new Vector3(wallSlideCollider.bounds.min.x, wallSlideCollider.bounds.max.y, myTransform.position.z);

                            Platform platform = wallSlideCollider.gameObject.GetComponent<Platform>();

                            if (platform != null)
                            {
                                Transform parent = platform.ParentOnStand(this);

                                if (parent != null)
                                {
                                    myParent = platform;

                                    if (myTransform.parent != parent)
                                    {
                                        myTransform.parent = parent;
                                    }

                                    ledgeHangGoalPosition += platform.velocity * ledgeHanging.transitionTime;
                                }
                            }
                        }
                    }
                }
            }
        }
        // Being against a wall while not rising sets the hold flag, which easy wall jumps read and
        // which blocks Dash.
        if (numWallHits > 0 && velocity.y <= 0)
        {
            isWallHolding = true;

            bool skipWall = true;

            // The wall ray shifted by edgeDetectionOffset.x supplies the wall tag; a miss clears
            // it.
            RaycastHit hit = detectedWallCollider.GetCollision(1 << backgroundLayer, wall.edgeDetectionOffset.x);

            if (hit.collider != null)
            {
                currentWallTag = hit.collider.gameObject.tag;
            }
            else
            {
                currentWallTag = null;
            }

            // Sliding needs the wall to continue at the edge offset, so a wall that ends near the
            // shoulders gives no slide.
            if (detectedWallCollider.IsColliding(1 << backgroundLayer, wall.edgeDetectionOffset.x, wall.edgeDetectionOffset.y))
            {
                skipWall = false;
            }

            if (!skipWall && wall.canWallSlide)
            {
                // Sliding also needs input pressed into the wall.
                if (wallSlideDirection == RC_Direction.RIGHT && characterInput.x > 0 || wallSlideDirection == RC_Direction.LEFT && characterInput.x < 0)
                {
                    isWallSliding = true;

                    State = CharacterState.WALL_SLIDING;

                    if (hit.collider != null)
                    {
                        Platform platform = hit.collider.gameObject.GetComponent<Platform>();

                        if (platform != null)
                        {
                            if (platform.ParentOnStand(this) != null)
                            {
                                myParent = platform;
                                myTransform.parent = platform.ParentOnStand(this);
                            }
                        }
                    }
                }
            }
        }
        #endregion


        // Pushes out of a wall on the left by whichever is larger, the penetration or the reversed
        // step of velocity into it. It also opens the wall-jump window and ends any crouch.
        if (sideOffset > movement.skinSize)
        {
            myTransform.Translate(Mathf.Max(velocity.x * frameTime * -1, sideOffset), 0, 0);


            wallJumpDirection = RC_Direction.LEFT;
            wallJumpTimer = wall.wallJumpTime;
            hasPressedJumpForWallJump = false;
            hasPressedDirectionForWallJump = false;
            StopCrouch();
        }
        else if (-1 * sideOffset > movement.skinSize)
        {
            myTransform.Translate(Mathf.Min(velocity.x * frameTime * -1, sideOffset), 0, 0);

            wallJumpDirection = RC_Direction.RIGHT;
            wallJumpTimer = wall.wallJumpTime;
            hasPressedJumpForWallJump = false;
            hasPressedDirectionForWallJump = false;
            StopCrouch();
        }

        // Velocity pointing into the wall is zeroed, so the next frame does not press further in.
        if (sideOffset > 0 && velocity.x < 0 || sideOffset < 0 && velocity.x > 0)
        {
            velocity.x = 0;
        }

        // With walk speed 3, velocity 4 and input 0.5 the request is RUNNING; velocity 2 with
        // input 0.5 gives WALKING, and velocity 2 with no input gives SLIDING.
        if (grounded)
        {
             if (velocity.x > movement.walkSpeed && characterInput.x > 0.1f || velocity.x < movement.walkSpeed * -1 && characterInput.x < -0.1f)
            {
                State = CharacterState.RUNNING;
            }
            else if (velocity.x > maxSpeedForIdle && characterInput.x > 0.1f || velocity.x < -1 * maxSpeedForIdle && characterInput.x < -0.1f)
            {
                State = CharacterState.WALKING;
            }
            else if (velocity.x > maxSpeedForIdle || velocity.x < -1 * maxSpeedForIdle)
            {
                State = CharacterState.SLIDING;
            }
            else
            {
                State = CharacterState.IDLE;
            }
        }


        // Reset here, because it may be affected by the controller extension
        currentDrag = movement.drag;
    }

    /// <summary>
    /// Clamps vertical speed and translates. When falling or climbing, it snaps the feet to the
    /// nearest ground, ladder or top step and gathers slope angles; otherwise it applies gravity.
    /// Head collision, slope rotation, jumps, swim strokes, wall jumps and the airborne, falling
    /// and climbing requests follow in that order.
    /// </summary>
    protected void MoveInYDirection(bool grounded)
    {
        float slopeRotation = 0;
        // Stays -1 when no feet ray found non-climbable ground; it becomes 0 at the first such
        // foot and rises by one for each later foot, each of which adds an angle.
        int numSlopes = -1;
        bool stopClimbingThisFrame = false;
        bool startedClimbingThisFrame = false;
        bool hitHead = false;
        int numClimbingOffFeet = 0;
        groundedFeet = 0;

        isClimbingUpOrDown = false;


        float y = characterInput.y;

        if (stunTimer > 0)
        {
            y = 0;
        }

        // terminalVelocity acts as a lower bound on velocity.y and is scaled down in water.
        if (velocity.y < movement.terminalVelocity * (IsSwimming ? (1f - swimming.waterResistance.y) : 1f))
        {
            velocity.y = movement.terminalVelocity * (IsSwimming ? (1f - swimming.waterResistance.y) : 1f);
        }

        if (IsSwimming && velocity.y > swimming.maxYSpeed)
        {
            velocity.y = swimming.maxYSpeed;
        }

        // Translate
        if ((myParent == null || !myParent.overrideY) && (velocity.y > movement.skinSize || velocity.y * -1 > movement.skinSize))
        {
            myTransform.Translate(0, velocity.y * frameTime, 0, Space.Self);
        }

        if (fallThroughTimer > 0)
        {
            fallThroughTimer -= frameTime;
        }

        bool forceCharacterToStickToGround = false;

        // Ground resolution runs when not rising, or at any speed while climbing, but never during
        // a ledge drop.
        if ((velocity.y <= 0 || startedClimbing) && ledgeDropTimer <= 0)
        {
            float offsetFromWalkingOnGround = 0;
            GameObject parentToBe = null;

            // Distance and x offset of the previous foot's ground hit, used to measure the slope
            // between feet.
            float closestPassThroughPlatform = -1;
            float closestPassThroughPlatformFootOffset = 0;

            foreach (var feetCollider in feetColliders)
            {
                var closestBlocker = new RaycastHit();
                var closestClimable = new RaycastHit();
                var closestPassThrough = new RaycastHit();


                float closestBlockerDistance = float.MaxValue;
                float closestClimableDistance = float.MaxValue;

                // Rays reach slopeLookAhead past their length so a downhill step can still be
                // found; the pass-through and climbable layers drop out while fallThroughTimer
                // runs.
                var raycastHits = feetCollider.GetAllCollision((1 << backgroundLayer) | (fallThroughTimer <= 0 ? (1 << passThroughLayer) : 0) | (climbing.allowClimbing && fallThroughTimer <= 0 ? (1 << climableLayer) : 0), slopes.slopeLookAhead);

                foreach (var raycastHit in raycastHits)
                {
                    if (raycastHit.collider != null && raycastHit.collider.gameObject.layer == climableLayer)
                    {
                        if (raycastHit.distance < closestClimableDistance)
                        {
                            //Climable
                            closestClimable = raycastHit;
                            closestClimableDistance = raycastHit.distance;
                        }
                    }
                    else if (raycastHit.distance < closestBlockerDistance)
                    {
                        //Platform
                        closestBlocker = raycastHit;
                        closestBlockerDistance = raycastHit.distance;
                    }

                    // Every non-climbable hit is counted, so one foot hitting two colliders adds
                    // two.
                    if (raycastHit.collider.gameObject.layer != climableLayer)
                    {
                        groundedFeet++;
                    }
                }



                // When a ladder is nearer than the ground, the ladder drives this foot; ground
                // within the ray is kept as closestPassThrough so climbing down can stop on it.
                if (closestClimable.collider != null && closestBlocker.collider != null && closestClimable.distance < closestBlockerDistance)
                {
                    if (closestBlocker.distance <= feetCollider.distance && closestBlocker.collider.gameObject.layer != climableLayer)
                    {
                        closestPassThrough = closestBlocker;
                        forceCharacterToStickToGround = true;
                    }

                    closestBlocker = closestClimable;
                }



                if (closestClimable.collider != null && closestBlocker.collider == null)
                {
                    closestBlocker = closestClimable;
                }




                // Penetration along the hit normal: a 0.5 ray with ground at 0.4 and an upward
                // normal gives a 0.1 lift, and a foot with no hit keeps the default RaycastHit and
                // gives 0.
                float offset = (closestBlocker.normal * (feetCollider.distance - closestBlocker.distance)).y;

                if (closestBlocker.collider != null)
                {
                    Platform platform = closestBlocker.collider.gameObject.GetComponent<Platform>();


                    // Platforms act and can parent only on real contact within the ray length, not
                    // within the look-ahead.
                    if (platform != null && feetCollider.distance >= closestBlocker.distance)
                    {


                        platform.DoAction(feetCollider, this);
                        Transform parent = platform.ParentOnStand(this);

                        if (parent != null)
                        {
                            myParent = platform;

                            if (myTransform.parent != parent)
                            {
                                myTransform.parent = parent;
                            }

                            parentToBe = closestBlocker.collider.gameObject;
                        }

                        /* Climbing onto top step platform */
                        if (platform is TopStepPlatform)
                        {
                            // Standing on a top step holds the character on it and records the
                            // climbable as the expected parent, so the later unparent check keeps
                            // that parent.
                            forceCharacterToStickToGround = true;
                            offsetFromWalkingOnGround = offset;

                            parentToBe = closestClimable.collider.gameObject;
                        }
                    }

                    // Climbing is considered only when a ladder is within ray length and no jump
                    // cooldown is running.
                    if (climbing.allowClimbing && closestClimable.collider != null && closestClimable.distance <= feetCollider.distance && jumpButtonTimer <= 0)
                    {
                        numClimbingOffFeet++;

                        if (!(myParent is TopStepPlatform))
                        {
                            // Grabs if already climbing; or with autoStick, no ground in the way
                            // and not the ladder just left; or on any vertical input.
                            if (startedClimbing || (climbing.autoStick && closestPassThrough.collider == null && (dismounting == null || (myParent != null && dismounting != ((Ladder)myParent).control)) || y != 0))
                            {
                                // Climbing starts only once collidersRequired feet touch the
                                // ladder, so with 2 required the first foot in the loop never
                                // starts it.
                                if (numClimbingOffFeet >= climbing.collidersRequired)
                                {
                                    startedClimbing = true;
                                    startedClimbingThisFrame = true;

                                    forceCharacterToStickToGround = true;

                                    dismounting = null;


                                    if (myParent == null || !myParent.overrideY)
                                    {
                                        if (y > 0)
                                        {
                                            // Climbs up by speed times the step, but not beyond
                                            // the ladder's own penetration offset.
                                            offsetFromWalkingOnGround = climbing.speed * frameTime;

                                            if (offsetFromWalkingOnGround > offset)
                                            {
                                                offsetFromWalkingOnGround = offset;
                                            }

                                            isClimbingUpOrDown = true;
                                        }
                                        else if (!stopClimbingThisFrame && y < 0)
                                        {
                                            // Climbing down is limited by ground inside the
                                            // ladder, and reaching that ground ends the climb.
                                            offsetFromWalkingOnGround = climbing.speed * frameTime * -1;
                                            isClimbingUpOrDown = true;

                                            if (closestPassThrough.collider != null)
                                            {
                                                float passThroughOffset = (closestPassThrough.normal * (feetCollider.distance - closestPassThrough.distance)).y;

                                                if (offsetFromWalkingOnGround < passThroughOffset)
                                                {
                                                    offsetFromWalkingOnGround = passThroughOffset;
                                                }

                                                isClimbingUpOrDown = false;
                                                startedClimbing = false;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else if (slopes.allowSlopes && closestBlocker.collider.gameObject.layer != climableLayer)
                    {
                        // The first ground foot only records its hit; each later foot adds the
                        // angle between its hit and the previous one.
                        if (closestPassThroughPlatform < 0)
                        {
                            closestPassThroughPlatform = closestBlocker.distance;
                            closestPassThroughPlatformFootOffset = feetCollider.offset.x;

                            if (numSlopes == -1)
                            {
                                numSlopes = 0;
                            }
                        }
                        else
                        {
                            // Feet at x -0.2 and 0.2 hitting at distances 0.3 and 0.1 give
                            // atan(0.2 / 0.4), about 26.6 degrees.
                            slopeRotation += Mathf.Atan((closestPassThroughPlatform - closestBlocker.distance) / (feetCollider.offset.x - closestPassThroughPlatformFootOffset)) * Mathf.Rad2Deg;
                            numSlopes++;

                            closestPassThroughPlatform = closestBlocker.distance;
                            closestPassThroughPlatformFootOffset = feetCollider.offset.x;
                        }
                    }

                    // Pressing down onto plain ground cancels this frame's climb move.
                    if (closestClimable.collider == null && y < 0 && closestBlocker.distance <= feetCollider.distance)
                    {
                        stopClimbingThisFrame = true;
                        offsetFromWalkingOnGround = 0;
                    }

                    // Ground deeper than any climb move wins: climbing ends and the character
                    // stands on that ground.
                    if (offset > offsetFromWalkingOnGround && closestClimable.collider == null)
                    {
                        stopClimbingThisFrame = true;
                        isClimbingUpOrDown = false;
                        startedClimbingThisFrame = false;
                        startedClimbing = false;
                        forceCharacterToStickToGround = true;

                        offsetFromWalkingOnGround = offset;
                        parentToBe = closestBlocker.collider.gameObject;
                    }
                }
            }

            // Too few feet on the ladder after the loop ends climbing.
            if (startedClimbing && numClimbingOffFeet < climbing.collidersRequired)
            {
                startedClimbing = false;
            }



            // Snap step: applies the chosen offset, zeroes vertical speed, and leaves any parent
            // other than the one stood on, except a rope.
            if (forceCharacterToStickToGround)
            {
                dismounting = null;

                if (myParent == null || !myParent.overrideY)
                {
                    // At a ladder top, pressing down with no foot on ground starts the climb-down
                    // sequence, while pressing up from the ladder snaps to the ledge height and
                    // starts the climb-up sequence.
                    if (myParent is LadderCollider && ((LadderCollider)myParent).control.ShouldPlayLedgeClimb(this))
                    {
                        if (characterInput.y < 0 && myParent is TopStepPlatform && numClimbingOffFeet >= climbing.collidersRequired && groundedFeet == 0)
                        {
                            isLadderTopClimbing = true;
                            State = CharacterState.CLIMB_TOP_OF_LADDER_DOWN;
                            ladderTopClimbState = LadderTopState.CLIMBING_DOWN;
                        }
                        else if (characterInput.y > 0 && !(myParent is TopStepPlatform))
                        {
                            isLadderTopClimbing = true;
                            ladderTopClimbState = LadderTopState.CLIMBING_UP;
                            myTransform.position = new Vector3(myTransform.position.x, ((LadderCollider)myParent).LedgeClimbHeight, myTransform.position.z);
                        }
                        else
                        {
                            myTransform.Translate(0, offsetFromWalkingOnGround, 0, Space.Self);
                        }
                    }
                    else
                    {
                        myTransform.Translate(0, offsetFromWalkingOnGround, 0, Space.Self);
                    }
                }

                velocity.y = 0;

                if (myParent != null && parentToBe != myParent.gameObject && !(myParent is Rope))
                {
                    Unparent();
                }
                grounded = true;
                fallingTime = 0;
            }
            else
            {
                // Airborne without a parent, the character falls. With a parent, gravity runs only
                // when not grounded, which also drops the parent unless wall sliding; a grounded,
                // parented character keeps the height the platform gives it.
                if (myParent == null)
                {
                    ApplyGravity();
                }
                else if (!grounded)
                {
                    ApplyGravity();

                    if (!isWallSliding)
                    {
                        Unparent();
                    }

                    startedClimbing = false;
                }
            }
        }
        else
        {
            // While rising, gravity pauses as long as any foot is inside a pass-through platform.
            bool insidePassThrough = false;
            foreach (var feetCollider in feetColliders)
            {
                if (feetCollider.IsColliding(1 << passThroughLayer))
                {
                    insidePassThrough = true;
                }
            }
            if (insidePassThrough == false)
            {
                ApplyGravity();
            }
        }





        // Too few feet on the ladder means leaving it.
        if (numClimbingOffFeet < climbing.collidersRequired && myParent is Ladder)
        {
            Dismount((Ladder)myParent);
        }

        #region Make Player Rotate With Slope
        if (startedClimbingThisFrame)
        {
            StopCrouch();
        }

        if (slopes.allowSlopes)
        {
            // Current angle plus the average slope change. With maxRotation 45, only 0 to 45 and
            // 315 to 360 are allowed, and any angle in between resets the rotation to zero below.
            float totalZRotation = myTransform.localEulerAngles.z % 360 + slopeRotation / numSlopes;

            // Rotates by the average slope scaled by rotationSpeed while the result stays inside
            // the allowed range.
            if (numSlopes > 0 && !startedClimbingThisFrame)
            {
                if (!(totalZRotation > slopes.maxRotation) || !(totalZRotation < 360 - slopes.maxRotation))
                {
                    myTransform.Rotate(0, 0, slopes.rotationSpeed * (slopeRotation / numSlopes));
                }
            }
            else if (numSlopes == -1 || startedClimbingThisFrame)
            {
                // No ground under any foot, or a climb that just started, eases the rotation back
                // to upright.
                myTransform.localRotation = Quaternion.RotateTowards(myTransform.localRotation, Quaternion.identity, slopes.rotationSpeed * 10);
            }

            if (totalZRotation > slopes.maxRotation && totalZRotation < 360 - slopes.maxRotation)
            {
                myTransform.localRotation = Quaternion.Euler(0, 0, 0);
            }
        }
        #endregion


        #region Head Collision
        // Head checks run while rising, when a climb starts, or while a platform carries the
        // character upward.
        if (velocity.y > 0 || startedClimbingThisFrame || (myParent != null && myParent.velocity.y > 0))
        {
            float offset = 0;

            foreach (var headCollider in headColliders)
            {
                RaycastHit hit = headCollider.GetCollision(1 << backgroundLayer);

                // Ceiling penetration: a 0.4 ray hitting at 0.3 with a downward normal gives -0.1;
                // only values below -skinSize count, and the deepest one wins.
                float normal = (hit.normal * (headCollider.distance - hit.distance)).y;


                if (hit.collider != null)
                {
                    Platform platform = hit.collider.gameObject.GetComponent<Platform> ();

                    if (platform != null)
                    {
                        platform.DoAction(headCollider, this);
                    }

                    if (normal < -1 * movement.skinSize && normal < offset)
                    {
                        hitHead = true;
                        offset = normal;
                    }
                }
            }

            if (hitHead)
            {
                // Bumping the head ends the held-jump boost.
                jumpHeldTimer = jump.jumpHeldTime;
                myTransform.Translate(0, offset, 0, Space.Self);

                if (velocity.y > 0)
                {
                    velocity.y = 0;
                }
            }

            if (!startedClimbingThisFrame)
            {
                ApplyGravity();
            }
        }
        #endregion




        #region Jump
        // Jumps are blocked on a frame where the head bumped, unless a climb just started.
        if (!hitHead || startedClimbingThisFrame)
        {
            if (characterInput.jumpButtonDown)
            {
                // A ground jump needs ground or a parent, no jump in progress and a spent
                // cooldown.
                if ((grounded || myParent != null) && jumpCount == 0 && jumpButtonTimer <= 0)
                {
                    if (myParent != null && myParent is Rope)
                    {
                        // Rope jump height shrinks with the rope's tilt: at 60 degrees cos is 0.5,
                        // and with jumpFlattenFactor 2 the jump keeps 0.25 of jumpVelocity.
                        // Sideways speed comes from the rope's velocity.
                        float cos = Mathf.Abs(Mathf.Cos(Mathf.Deg2Rad * myTransform.rotation.eulerAngles.z));
                        cos = Mathf.Pow(cos, ((Rope)myParent).control.jumpFlattenFactor);

                        velocity = new Vector2(((Rope)myParent).control.ropeVelocityFactor * (myParent.velocity.x + myParent.velocity.y), jump.jumpVelocity * cos);

                        jumpCount = 2;
                    }
                    else if (jump.inheritParentVelocityFactor != 0 && myParent != null)
                    {
                        // A moving parent's velocity is added, scaled by
                        // inheritParentVelocityFactor.
                        velocity.y = jump.jumpVelocity + (myParent.velocity * jump.inheritParentVelocityFactor).y;
                        velocity.x += (myParent.velocity * jump.inheritParentVelocityFactor).x;
                        jumpCount = 1;
                    }
                    else
                    {
                        velocity.y = jump.jumpVelocity * (IsSwimming ? (1f - swimming.waterResistance.y) : 1f);
                        jumpCount = 1;
                    }

                    Unparent();
                    startedClimbing = false;
                    jumpButtonTimer = jump.jumpTimer;
                    jumpHeldTimer = 0;
                    StopCrouch();

                    State = CharacterState.JUMPING;
                }
                else if (jumpCount == 1 && jump.canDoubleJump && !IsSwimming)
                {
                    // A double jump works only from jumpCount 1 and never while swimming.
                    Unparent();
                    startedClimbing = false;
                    jumpCount++;
                    velocity.y = jump.doubleJumpVelocity;
                    StopCrouch();

                    State = CharacterState.DOUBLE_JUMPING;
                }
            }
            else if (characterInput.jumpButtonHeld)
            {
                // The held boost shrinks as the hold goes on: with jumpHeldTime 0.3 and 0.1
                // seconds held, each step adds jumpFrameVelocity times frameTime times 0.2.
                if (jumpHeldTimer < jump.jumpHeldTime && jumpCount == 1)
                {
                    velocity.y += jump.jumpFrameVelocity * frameTime * (jump.jumpHeldTime - jumpHeldTimer);
                    jumpHeldTimer += frameTime;
                }
                else if (jumpHeldTimer < jump.jumpHeldTime && jumpCount == 2)
                {
                    velocity.y += jump.jumpFrameVelocity * frameTime * (jump.jumpHeldTime - jumpHeldTimer);
                    jumpHeldTimer += frameTime;
                }
            }
        }

        // State returns the state committed last frame, not this frame's requests.
        if (IsSwimming && State != CharacterState.JUMPING)
        {
            if (jumpButtonTimer <= 0 && characterInput.swimButtonDown)
            {
                velocity.y += swimming.swimStrokeAcceleration.y * frameTime;
                velocity.x += swimming.swimStrokeAcceleration.x * CurrentDirection * frameTime;
                jumpButtonTimer = swimming.swimStrokeTime;
                State = CharacterState.SWIMMING;
            }
        }

        if (jumpButtonTimer > 0)
        {
            jumpButtonTimer -= frameTime;
        }

        // jumpCount resets only after the cooldown, so the grounded flag on the jump frame itself
        // does not clear the jump.
        if (jumpButtonTimer <= 0 && grounded)
        {
            jumpCount = 0;
        }

        // Releasing the button ends the held boost for the rest of the jump.
        if (!characterInput.jumpButtonHeld)
        {
            jumpHeldTimer = jump.jumpHeldTime;
        }
        #endregion




        if (wallJumpTimer > 0)
        {
            wallJumpTimer -= frameTime;
        }

        if (wall.canWallJump)
        {
            // When wallJumpTag is String.Empty any wall qualifies; otherwise the tag recorded
            // during the wall hold must match.
            if (wall.wallJumpTag == String.Empty || wall.wallJumpTag == currentWallTag)
            {
                // Easy mode: pressing jump while holding a wall jumps at once with the normal jump
                // velocity.
                if (wall.easyWallJump && characterInput.jumpButtonDown && isWallHolding)
                {
                    Unparent();
                    startedClimbing = false;
                    velocity.y = jump.jumpVelocity;
                    jumpCount = 2;
                    wallJumpTimer = 0;
                    jumpButtonTimer = jump.jumpTimer;
                    jumpHeldTimer = 0;
                    StopCrouch();

                    State = CharacterState.WALL_JUMPING;

                    // Pushes away from the wall and starts the window in which MoveInXDirection
                    // overrides input.
                    if (wall.wallJumpOnlyInOppositeDirection)
                    {
                        oppositeDirectionTimer = wall.oppositeDirectionTime;

                        if (wallJumpDirection == RC_Direction.LEFT)
                        {
                            velocity.x = wall.wallJumpSpeed.x;
                        }
                        else if (wallJumpDirection == RC_Direction.RIGHT)
                        {
                            velocity.x = -1 * wall.wallJumpSpeed.x;
                        }
                    }
                }

                if (wallJumpTimer > 0)
                {
                    // Standard mode needs both inputs inside wallJumpTimer, either jump then away
                    // or away then jump; the first press of each kind is remembered in its flag.
                    if (hasPressedJumpForWallJump && ((wallJumpDirection == RC_Direction.LEFT && characterInput.x > 0) || (wallJumpDirection == RC_Direction.RIGHT && characterInput.x < 0)) || (hasPressedDirectionForWallJump && characterInput.jumpButtonDown))
                    {
                        Unparent();
                        startedClimbing = false;
                        velocity.y = wall.wallJumpSpeed.y;
                        jumpCount = 2;
                        wallJumpTimer = 0;
                        jumpButtonTimer = jump.jumpTimer;
                        jumpHeldTimer = 0;
                        StopCrouch();

                        State = CharacterState.WALL_JUMPING;

                        if (wall.wallJumpOnlyInOppositeDirection)
                        {
                            oppositeDirectionTimer = wall.oppositeDirectionTime;

                            if (wallJumpDirection == RC_Direction.LEFT)
                            {
                                velocity.x = wall.wallJumpSpeed.x;
                            }
                            else if (wallJumpDirection == RC_Direction.RIGHT)
                            {
                                velocity.x = -1 * wall.wallJumpSpeed.x;
                            }
                        }
                    }
                    else if (!hasPressedJumpForWallJump && characterInput.jumpButtonDown)
                    {
                        hasPressedJumpForWallJump = true;
                    }
                    else if (!hasPressedDirectionForWallJump)
                    {
                        if ((wallJumpDirection == RC_Direction.LEFT && characterInput.x > 0) || (wallJumpDirection == RC_Direction.RIGHT && characterInput.x < 0))
                        {
                            hasPressedDirectionForWallJump = true;
                        }
                    }
                }
                else
                {
                    // Once the window has expired, partial inputs are forgotten.
                    hasPressedJumpForWallJump = false;
                    hasPressedDirectionForWallJump = false;
                }
            }
        }


        #region Animation
        // A parent may set the animation state outright.
        if (myParent != null && myParent.overrideAnimation)
        {
            State = myParent.GetAnimationState(this);
        }
        else
        {
            // These requests go through the priority setter, so enum order, not their order here,
            // decides between them.
            if (!IsGrounded(groundedLookAhead, false) && !forceCharacterToStickToGround || jumpButtonTimer > 0)
            {
                State = CharacterState.AIRBORNE;
            }

            if (velocity.y < jump.fallVelocity)
            {
                State = CharacterState.FALLING;
            }

            if (startedClimbing)
            {
                if (isClimbingUpOrDown)
                {
                    State = CharacterState.CLIMBING;
                }
                else
                {
                    State = CharacterState.HOLDING;
                }
            }
        }
        #endregion
    }

    /// <summary>
    /// Starts, keeps or ends a crouch from vertical input, and picks a crouch slide or a still
    /// crouch from speed; head rays keep a slide going under a low ceiling.
    /// </summary>
    public void DoCrouch()
    {
        bool cantStopCrouchSliding = false;
        // Reads the committed state, so it reflects the previous frame.
        bool isJumping = jumpCount > 0 || State == CharacterState.FALLING || State == CharacterState.AIRBORNE || State == CharacterState.JUMPING;

        if (isCrouchSliding)
        {
            foreach (var headCollider in headColliders)
            {
                float distance = 0;

                if (crouch.useHeightReduction)
                {
                    // While crouched with height reduction, the factor times the current length
                    // equals the standing length, so this tests whether standing up would hit
                    // something.
                    distance = crouch.heightReductionFactor * headCollider.distance;
                }
                else
                {
                    distance = crouch.headDetectionDistance;
                }

                var ray = headCollider.GetCollision(1 << backgroundLayer, distance);

                if (ray.collider != null)
                {
                    cantStopCrouchSliding = true;
                    break;
                }
            }
        }

        if (!isCrouching)
        {
            if (characterInput.y < 0)
            {
                if (crouch.canCrouchJump || !isJumping)
                {
                    StartCrouch();
                }
            }
        }
        else if (characterInput.y >= 0 && !cantStopCrouchSliding)
        {
            StopCrouch();
        }

        if (isCrouching)
        {
            if (crouch.canCrouchSlide)
            {
                // A slide starts above minVelocityForSlide and continues above
                // minVelocityForStopSlide; with values 3 and 1, speed 2 keeps an existing slide
                // but does not start one.
                if (isCrouchSliding && (velocity.x > crouch.minVelocityForStopSlide || velocity.x < -1 * crouch.minVelocityForStopSlide) || (velocity.x > crouch.minVelocityForSlide || velocity.x < -1 * crouch.minVelocityForSlide))
                {
                    isCrouchSliding = true;

                    // Under a low ceiling, drag drops to zero so the slide carries the character
                    // out from under it.
                    if (cantStopCrouchSliding)
                    {
                        crouchSlideDrag = 0;
                    }
                    else
                    {
                        crouchSlideDrag = crouch.slideDrag;
                    }

                    State = CharacterState.CROUCH_SLIDING;
                }
                else
                {
                    // On the ground a plain crouch stops horizontal motion; in the air, momentum
                    // is kept.
                    if (!isJumping)
                    {
                        velocity.x = 0;
                    }

                    State = CharacterState.CROUCHING;
                }
            }
            else
            {
                if (!isJumping)
                {
                    velocity.x = 0;
                }

                State = CharacterState.CROUCHING;
            }
        }
    }

    /// <summary>
    /// Shortens each head ray and lowers it by half its new length: distance 1 with factor 2
    /// becomes 0.5 and offset.y drops by 0.25. StopCrouch reverses exactly this, and the
    /// isCrouching guard prevents a second application.
    /// </summary>
    private void StartCrouch()
    {
        if (!isCrouching && crouch.useHeightReduction)
        {
            foreach (var headCollider in headColliders)
            {
                headCollider.distance /= crouch.heightReductionFactor;
                headCollider.offset.y -= headCollider.distance * 0.5f;
            }
        }

        isCrouching = true;
    }

    /// <summary>
    /// Restores the head rays in the reverse order of StartCrouch, first raising offset.y by 0.25
    /// and then returning the length to 1, and also ends sliding.
    /// </summary>
    private void StopCrouch()
    {
        if (isCrouching && crouch.useHeightReduction)
        {
            foreach (var headCollider in headColliders)
            {
                headCollider.offset.y += headCollider.distance * 0.5f;
                headCollider.distance = headCollider.distance * crouch.heightReductionFactor;
            }
        }

        isCrouching = false;
        isCrouchSliding = false;
    }


    /// <summary>
    /// Runs the ledge sequence in place of normal movement, advancing at most one state per frame.
    /// </summary>
    private void DoLedgeHang()
    {
        switch (ledgeHangState)
        {
            #region Transition
            case LedgeHangingState.TRANSITION:
                velocity.y = 0;
                ledgeHangTimer += frameTime;

                State = CharacterState.LEDGE_HANGING;

                // Moves by a Slerp between positions, not a straight line, from the grab point to
                // the hang point over transitionTime.
                myTransform.position = Vector3.Slerp(ledgeHangOriginalPosition, ledgeHangGoalPosition, ledgeHangTimer / ledgeHanging.transitionTime);

                // Snaps exactly onto the goal once the time is up.
                if (ledgeHangTimer > ledgeHanging.transitionTime)
                {
                    ledgeHangTimer = 0;
                    ledgeHangState = LedgeHangingState.HANG;
                    myTransform.position = ledgeHangGoalPosition;
                }
                break;
            #endregion

            #region Hang
            case LedgeHangingState.HANG:
                // Pressing away from the ledge, or down, lets go and starts ledgeDropTimer.
                if (characterInput.x > 0 && ledgeHangDirection == RC_Direction.LEFT)
                {
                    isLedgeHanging = false;
                    ledgeDropTimer = ledgeHanging.ledgeDropTime;

                    State = CharacterState.FALLING;
                }
                else if (characterInput.x < 0 && ledgeHangDirection == RC_Direction.RIGHT)
                {
                    isLedgeHanging = false;
                    ledgeDropTimer = ledgeHanging.ledgeDropTime;

                    State = CharacterState.FALLING;
                }
                else if (characterInput.y < 0)
                {
                    isLedgeHanging = false;
                    ledgeDropTimer = ledgeHanging.ledgeDropTime;

                    State = CharacterState.FALLING;
                }
                else if (characterInput.jumpButtonDown)
                {
                    // With jumpOnlyInOppositeDirection set, the jump pushes away at walk speed and
                    // overrides input for oppositeDirectionTime.
                    if (ledgeHanging.jumpOnlyInOppositeDirection)
                    {
                        oppositeDirectionTimer = ledgeHanging.oppositeDirectionTime;

                        if (ledgeHangDirection == RC_Direction.LEFT)
                        {
                            velocity.x = movement.walkSpeed;
                        }
                        else if (ledgeHangDirection == RC_Direction.RIGHT)
                        {
                            velocity.x = -1 * movement.walkSpeed;
                        }
                    }

                    isLedgeHanging = false;
                    velocity.y = ledgeHanging.jumpVelocity;
                    jumpCount = 2;
                    Unparent();
                    startedClimbing = false;
                    jumpButtonTimer = jump.jumpTimer;
                    jumpHeldTimer = 0;
                    ledgeDropTimer = ledgeHanging.ledgeDropTime;

                    // A non-positive jumpVelocity turns the jump into a drop.
                    if (ledgeHanging.jumpVelocity > 0)
                    {
                        State = CharacterState.JUMPING;
                    }
                    else
                    {
                        State = CharacterState.FALLING;
                    }
                }
                else if (characterInput.y > 0)
                {
                    // Pressing up starts the climb; the position does not change until FINISHED.
                    ledgeHangState = LedgeHangingState.CLIMBING;
                    ledgeHangTimer = 0;
                }
                break;

            #endregion

            #region Climbing
            case LedgeHangingState.CLIMBING:
                ledgeHangTimer += frameTime;

                if (ledgeHangTimer > ledgeHanging.climbTime)
                {
                    ledgeHangTimer = 0;
                    State = CharacterState.LEDGE_CLIMB_FINISHED;
                    ledgeHangState = LedgeHangingState.FINISHED;
                }
                else
                {
                    State = CharacterState.LEDGE_CLIMBING;
                }
                break;
            #endregion
            #region Finished
            case LedgeHangingState.FINISHED:
                isLedgeHanging = false;

                if (ledgeHangDirection == RC_Direction.RIGHT)
                {
                    // climbOffset is given for a right ledge, and its x is mirrored for a left
                    // one.
                    myTransform.Translate(ledgeHanging.climbOffset);
                }
                else if (ledgeHangDirection == RC_Direction.LEFT)
                {
                    myTransform.Translate(new Vector3(-1 * ledgeHanging.climbOffset.x, ledgeHanging.climbOffset.y, ledgeHanging.climbOffset.z));
                }


                State = CharacterState.IDLE;

                break;
            #endregion
        }
    }

    /// <summary>
    /// Runs the ladder-top sequences with ledgeHangTimer. Going up waits climbTopAnimationTime and
    /// then steps up by climbOffset.y; going down steps down first, waits for the animation, pauses
    /// 0.25 seconds, and then resumes climbing.
    /// </summary>
    private void DoLadderTop()
    {
        switch (ladderTopClimbState)
        {
            #region Climbing Up
            case LadderTopState.CLIMBING_UP:
                ledgeHangTimer += frameTime;

                if (ledgeHangTimer > climbing.climbTopAnimationTime)
                {
                    ledgeHangTimer = 0;
                    State = CharacterState.IDLE;
                    ladderTopClimbState = LadderTopState.FINISHED_UP;
                }
                else
                {
                    State = CharacterState.CLIMB_TOP_OF_LADDER_UP;
                }
                break;
            case LadderTopState.FINISHED_UP:
                isLadderTopClimbing = false;
                myTransform.Translate(0, climbing.climbOffset.y, 0);
                startedClimbing = false;
                State = CharacterState.IDLE;
                Unparent();
                break;
            #endregion


            #region Climbing Down
            case LadderTopState.CLIMBING_DOWN:
                // Moves down immediately, before the wait states begin.
                myTransform.Translate(0, -1 * climbing.climbOffset.y, 0);
                State = CharacterState.CLIMB_TOP_OF_LADDER_DOWN;
                ladderTopClimbState = LadderTopState.CLIMBING_DOWN_ACTION;

                break;
            case LadderTopState.CLIMBING_DOWN_ACTION:
                ledgeHangTimer += frameTime;

                if (ledgeHangTimer > climbing.climbTopDownAnimationTime)
                {
                    ledgeHangTimer = 0;
                    State = CharacterState.CLIMB_TOP_OF_LADDER_DOWN;
                    ladderTopClimbState = LadderTopState.CLIMBING_DOWN_PAUSE;
                }
                else
                {
                    State = CharacterState.CLIMB_TOP_OF_LADDER_DOWN;
                }
                break;

            case LadderTopState.CLIMBING_DOWN_PAUSE:
                ledgeHangTimer += frameTime;

                if (ledgeHangTimer > 0.25f)
                {
                    ledgeHangTimer = 0;
                    State = CharacterState.CLIMBING;
                    ladderTopClimbState = LadderTopState.FINISHED_DOWN;
                }
                else
                {
                    State = CharacterState.CLIMBING;
                }
                break;
            case LadderTopState.FINISHED_DOWN:
                isLadderTopClimbing = false;
                // Leaves startedClimbing set, so the next MoveInYDirection treats the character as
                // being on the ladder.
                startedClimbing = true;
                State = CharacterState.CLIMBING;
                Unparent();
                break;
            #endregion
        }
    }

    /// <summary>
    /// Clears the logical parent and the transform parent together, which keeps the two in step.
    /// </summary>
    private void Unparent()
    {
        myParent = null;
        myTransform.parent = null;
    }

    /// <summary>
    /// Spawns Shot at the character's position with its local rotation.
    /// </summary>
    void Shooter()
    {
        GameObject.Instantiate(Shot, transform.position, transform.localRotation);
        SH.energy--; //miinustetaan energiaa
        SH.energySlider.value = SH.energy; //liikutetaan slideria
    }

    /// <summary>
    /// Charges costShield truncated to an int.
    /// </summary>
    void Shielder()
    {
        SH.energy -= (int)costShield; //miinustetaan energiaa
        SH.energySlider.value = SH.energy; //liikutetaan slideria
        ShieldShots.GetComponent<ShieldShot>().EnableShieldShot();
    }

    /// <summary>
    /// Dash is refused while holding a wall; otherwise it starts AirDashStart when facing is 1 or
    /// -1 and charges the dash cost.
    /// </summary>
    void Dash()
    {
        if (!isWallHolding)
        {
            if (CurrentDirection == 1)
            {
                StartCoroutine("AirDashStart");
            }

            if (CurrentDirection == -1)
            {
                StartCoroutine("AirDashStart");
            }
            SH.energy -= (int)costDash; //miinustetaan energiaa
            SH.energySlider.value = SH.energy; //liikutetaan slideria
        }
    }

    /// <summary>
    /// Runs for about 0.4 seconds, since t advances at half real time up to 0.2. Each frame it sets
    /// velocity to 3 along the current facing and 1 upward and requests JUMPING, and a side-ray hit
    /// in MoveInXDirection stops it.
    /// </summary>
    IEnumerator AirDashStart()
    {

        float t = 0f;
        float rate = 0.5f;
        while (t < 0.2f)
        {
            State = CharacterState.JUMPING;
            velocity.x = 3*CurrentDirection;
            velocity.y = 1f;
            t += Time.deltaTime * rate;
            yield return null;
        }
    }

    /// <summary>
    /// Knockback: true pushes right and false pushes left. Velocity is forced to 12 sideways and 2
    /// upward each frame until 0.03 seconds pass, which is two frames at 60 frames per second.
    /// </summary>
    public IEnumerator SmallExplosionStart(bool dir)
    {
        float direction = 0.0f;
        if (dir == true)
        {
            direction = 1.0f;
        }

        if (dir == false)
        {
            direction = -1.0f;
        }

        float t = 0f;

        while (t < 0.03f)
        {
            this.Velocity = new Vector2(12.0f*direction, 2.0f);
			t += Time.deltaTime;
            yield return null;
        }
    }

    /// <summary>
    /// Swimming uses gravityOverride. Wall sliding moves velocity.y toward terminalVelocity times
    /// wallSlideGravityFactor from either side and clamps it there, so terminal -10 with factor 0.3
    /// holds the slide at -3; otherwise normal gravity applies.
    /// </summary>
    private void ApplyGravity()
    {
        if (IsSwimming)
        {
            velocity.y += frameTime * swimming.gravityOverride;
        }
        else if (wall.canWallSlide && isWallSliding)
        {
            if (velocity.y == movement.terminalVelocity * wall.wallSlideGravityFactor)
            {
                return;
            }
            else if (velocity.y > movement.terminalVelocity * wall.wallSlideGravityFactor)
            {
                velocity.y += frameTime * Physics.gravity.y;

                if (velocity.y < movement.terminalVelocity * wall.wallSlideGravityFactor)
                {
                    velocity.y = movement.terminalVelocity * wall.wallSlideGravityFactor;
                }
            }
            else
            {
                // When falling faster than the slide speed, subtracting the usual negative gravity
                // slows the fall back up to the cap.
                velocity.y -= frameTime * Physics.gravity.y;

                if (velocity.y > movement.terminalVelocity * wall.wallSlideGravityFactor)
                {
                    velocity.y = movement.terminalVelocity * wall.wallSlideGravityFactor;
                }
            }

        }
        else
        {
            velocity.y += frameTime * Physics.gravity.y;
        }
    }
    #endregion
}
