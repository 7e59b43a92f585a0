using UnityEngine;

/// <summary>
/// Settings shared by the ropes that point to it.
/// </summary>
public class RopeControl : MonoBehaviour
{
    // A jump off a tilted rope keeps cos(tilt) to this power of its upward speed.
    public float jumpFlattenFactor = 1f;
    // Share of the rope's swing speed given to the jumping character.
    public float ropeVelocityFactor = 1f;
}
