using UnityEngine;

[System.Serializable]
public class JumpDetails
{
    public float jumpVelocity = 7f;
    public float doubleJumpVelocity = 6f;
    public bool canDoubleJump = false;
    // Delay before the next jump, and before landing resets the jump count.
    public float jumpTimer = 0.2f;
    // How long holding jump keeps adding jumpFrameVelocity.
    public float jumpHeldTime = 0.2f;
    public float jumpFrameVelocity = 40f;
    // Air drag, used instead of movement.drag while airborne.
    public float drag = 3f;
    // Below this (negative) y velocity the character counts as FALLING.
    public float fallVelocity = -1f;
    public float inheritParentVelocityFactor = 0f;
}
