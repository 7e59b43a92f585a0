using UnityEngine;

[System.Serializable]
public class LedgeDetails
{
    public bool canLedgeHang = false;
    public bool autoGrab = false;
    public float autoGrabDistance = 0.1f;
    // Probe above the grabbing side ray (x extra length, y height) that must be free for a ledge.
    public Vector2 edgeDetectionOffset = new Vector2(0f, 0.25f);
    // Hand height above the top side ray, and how far the ledge top may be from it.
    public float graspPoint = 0.1f;
    public float graspLeeway = 0.1f;
    // Hanging position relative to the ledge corner, for a right-hand ledge; mirrored on turning.
    public Vector3 hangOffset = new Vector3(-0.3f, -0.6f, 0f);
    public float transitionTime = 0.2f;
    public float ledgeDropTime = 0.3f;
    public float climbTime = 0.5f;
    // Move onto the ledge after climbing, for a right-hand ledge.
    public Vector3 climbOffset = new Vector3(0.5f, 1f, 0f);
    public float jumpVelocity = 7f;
    public bool jumpOnlyInOppositeDirection = false;
    public float oppositeDirectionTime = 0.2f;
    public bool grabOnlyInFacingDirection = true;
}
