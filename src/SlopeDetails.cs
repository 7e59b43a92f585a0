using UnityEngine;

[System.Serializable]
public class SlopeDetails
{
    public bool allowSlopes = false;
    // Extra length of the feet rays, so ground just below the feet is seen.
    public float slopeLookAhead = 0.1f;
    // Degrees.
    public float maxRotation = 45f;
    public float rotationSpeed = 0.5f;
}
