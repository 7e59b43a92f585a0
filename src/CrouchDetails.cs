using UnityEngine;

[System.Serializable]
public class CrouchDetails
{
    public bool canCrouch = false;
    public bool canCrouchJump = false;
    public bool canCrouchSlide = false;
    public bool useHeightReduction = false;
    // Head rays are divided by this while crouching.
    public float heightReductionFactor = 2f;
    // While crouching with height reduction, side rays above this offset are skipped.
    public float ignoredSideCollidersHigherThan = 0f;
    public float headDetectionDistance = 0.5f;
    public float minVelocityForSlide = 3f;
    public float minVelocityForStopSlide = 1f;
    public float slideDrag = 2f;
}
