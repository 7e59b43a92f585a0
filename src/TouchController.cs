using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The on-screen controls. The buttons call Press and Release with their name: "Left", "Right",
/// "Up", "Down", "Jump", "Shoot", "Dash" or "Shield".
/// </summary>
public class TouchController : RaycastCharacterInput
{
    private readonly HashSet<string> held = new HashSet<string>();

    // Presses since the last Update. Kept apart from the Down flags so a press that comes after
    // this frame's Update still shows for one whole frame, the next one.
    private readonly HashSet<string> pressed = new HashSet<string>();

    public void Press(string button)
    {
        held.Add(button);
        pressed.Add(button);
    }

    public void Release(string button)
    {
        held.Remove(button);
    }

    void Update()
    {
        x = (held.Contains("Right") ? 1 : 0) - (held.Contains("Left") ? 1 : 0);
        y = (held.Contains("Up") ? 1 : 0) - (held.Contains("Down") ? 1 : 0);

        jumpButtonHeld = held.Contains("Jump");
        jumpButtonDown = pressed.Contains("Jump");
        swimButtonDown = jumpButtonDown;
        shootButtonDown = pressed.Contains("Shoot");
        dashButtonDown = pressed.Contains("Dash");
        shieldButtonDown = pressed.Contains("Shield");

        pressed.Clear();
    }
}
