using UnityEngine;

/// <summary>
/// Keyboard and gamepad input, read through Unity's input axes and buttons.
/// </summary>
public class SimpleCharacterInput : RaycastCharacterInput
{
    void Update()
    {
        x = Input.GetAxis("Horizontal");
        y = Input.GetAxis("Vertical");

        jumpButtonDown = Input.GetButtonDown("Jump");
        jumpButtonHeld = Input.GetButton("Jump");
        // A swim stroke is a jump press.
        swimButtonDown = jumpButtonDown;

        shootButtonDown = Input.GetButtonDown("Fire1");
        dashButtonDown = Input.GetButtonDown("Fire2");
        shieldButtonDown = Input.GetButtonDown("Fire3");
    }
}
