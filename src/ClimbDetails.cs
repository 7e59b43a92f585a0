using UnityEngine;

[System.Serializable]
public class ClimbDetails
{
    public bool allowClimbing = false;
    public float speed = 2f;
    public float horizontalSpeed = 1f;
    // Feet that must be on the ladder to climb.
    public int collidersRequired = 1;
    // Grab a ladder on touch, without pressing up or down.
    public bool autoStick = false;
    // y: how far the character moves when climbing over or down from the ladder top.
    public Vector2 climbOffset = new Vector2(0f, 0.5f);
    public float climbTopAnimationTime = 0.5f;
    public float climbTopDownAnimationTime = 0.5f;
}
