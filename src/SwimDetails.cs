using UnityEngine;

[System.Serializable]
public class SwimDetails
{
    // Share of speed taken away in water, per axis (0 none, 1 all).
    public Vector2 waterResistance = new Vector2(0.5f, 0.5f);
    public float maxYSpeed = 3f;
    // Applied for the single frame of a stroke, so it is large.
    public Vector2 swimStrokeAcceleration = new Vector2(60f, 200f);
    public float swimStrokeTime = 0.5f;
    // Gravity while swimming, used instead of Physics.gravity.
    public float gravityOverride = -3f;
    public bool canRun = false;
}
