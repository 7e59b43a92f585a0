using UnityEngine;

[System.Serializable]
public class MovementDetails
{
    public float walkSpeed = 3f;
    public float runSpeed = 5f;
    public float acceleration = 30f;
    // Ground drag: the share of x velocity lost per second when no input is held.
    public float drag = 8f;
    public float skinSize = 0.01f;
    // Negative: the fastest downward speed.
    public float terminalVelocity = -12f;
    public MovementStyle movementStyle = MovementStyle.PHYSICS_LIKE;
    // Lets a jump keep run speed in the air instead of capping it at walk speed.
    public bool jumpAtRunSpeed = false;
}
