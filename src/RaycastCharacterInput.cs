using UnityEngine;

/// <summary>
/// What a RaycastCharacterController reads each frame. Subclasses refresh it in Update, before the
/// controller's LateUpdate; each "Down" flag is true for one frame only.
/// </summary>
public abstract class RaycastCharacterInput : MonoBehaviour
{
    public float x;
    public float y;

    public bool jumpButtonDown;
    public bool jumpButtonHeld;
    public bool swimButtonDown;
    public bool shootButtonDown;
    public bool dashButtonDown;
    public bool shieldButtonDown;

    public virtual void CancelJump()
    {
        jumpButtonDown = false;
        jumpButtonHeld = false;
    }
}
