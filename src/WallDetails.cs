using UnityEngine;

[System.Serializable]
public class WallDetails
{
    public bool canWallJump = false;
    public bool canWallSlide = false;
    // Empty: any wall can be jumped off.
    public string wallJumpTag = "";
    // x: push away from the wall, y: upward speed.
    public Vector2 wallJumpSpeed = new Vector2(4f, 7f);
    // Window after touching a wall in which a wall jump is accepted.
    public float wallJumpTime = 0.2f;
    // Sliding falls at terminalVelocity times this factor.
    public float wallSlideGravityFactor = 0.2f;
    public float wallSlideAdditionalDistance = 0.05f;
    // Probe above the top side ray: x extra length, y height. The wall must reach it.
    public Vector2 edgeDetectionOffset = new Vector2(0f, 0.1f);
    public bool easyWallJump = false;
    public bool wallJumpOnlyInOppositeDirection = true;
    public float oppositeDirectionTime = 0.2f;
}
