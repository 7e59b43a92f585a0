/*
 * Holds per-ladder settings and decides whether a character is high enough for a ledge climb to
 * play.
 */
using UnityEngine;

public class LadderControl : MonoBehaviour {

    public bool dismountWithArrows = true;
    public bool snapToMiddle = true;
    public bool canMoveSideWays;

    public bool disableLedgeClimb;
    public float ledgeClimbOffset;

    private float ledgeClimbHeight;

    void Start()
    {
        // Computed once at Start, so moving the ladder afterwards does not change this height.
        ledgeClimbHeight = transform.position.y + ledgeClimbOffset;
    }

    public virtual bool ShouldPlayLedgeClimb(RaycastCharacterController character)
    {
        return !disableLedgeClimb && character.transform.position.y > ledgeClimbHeight;
    }

    public float LedgeClimbHeight
    {
        get { return ledgeClimbHeight; }
    }

}
