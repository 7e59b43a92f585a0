using UnityEngine;

/// <summary>
/// Base of every platform. The character controller asks it what happens when a ray touches it
/// (DoAction) and whether a character standing on it is carried (ParentOnStand).
/// </summary>
public class Platform : MonoBehaviour
{
    protected Transform myTransform;

    public Vector3 velocity;

    public virtual bool overrideX { get { return false; } }

    public virtual bool overrideY { get { return false; } }

    public virtual bool overrideAnimation { get { return false; } }

    // Set in Awake rather than Start, so ParentOnStand can return it before this platform's Start.
    void Awake()
    {
        myTransform = transform;
    }

    void Start()
    {
        DoStart();
    }

    void Update()
    {
        DoUpdate();
    }

    protected virtual void DoStart() { }

    protected virtual void DoUpdate() { }

    public virtual CharacterState GetAnimationState(RaycastCharacterController character)
    {
        return CharacterState.NONE;
    }

    public virtual void DoAction(RaycastCollider collider, RaycastCharacterController character) { }

    /// <summary>
    /// The transform a standing character is parented to, or null when it isn't carried.
    /// </summary>
    public virtual Transform ParentOnStand(RaycastCharacterController character)
    {
        return null;
    }
}
