using UnityEngine;

/// <summary>
/// The on-screen controls. The buttons call Press and Release with their name: "Left", "Right",
/// "Up", "Down", "Jump", "Shoot", "Dash" or "Shield".
/// </summary>
public class TouchController : RaycastCharacterInput
{
    private bool leftHeld;
    private bool rightHeld;
    private bool upHeld;
    private bool downHeld;
    private bool jumpHeld;

    // Presses since the last Update. Kept apart from the Down flags so a press that comes after
    // this frame's Update still shows for one whole frame, the next one.
    private bool jumpPressed;
    private bool shootPressed;
    private bool dashPressed;
    private bool shieldPressed;

    public void Press(string button)
    {
        switch (button)
        {
            case "Left":
                leftHeld = true;
                break;
            case "Right":
                rightHeld = true;
                break;
            case "Up":
                upHeld = true;
                break;
            case "Down":
                downHeld = true;
                break;
            case "Jump":
                jumpHeld = true;
                jumpPressed = true;
                break;
            case "Shoot":
                shootPressed = true;
                break;
            case "Dash":
                dashPressed = true;
                break;
            case "Shield":
                shieldPressed = true;
                break;
        }
    }

    public void Release(string button)
    {
        switch (button)
        {
            case "Left":
                leftHeld = false;
                break;
            case "Right":
                rightHeld = false;
                break;
            case "Up":
                upHeld = false;
                break;
            case "Down":
                downHeld = false;
                break;
            case "Jump":
                jumpHeld = false;
                break;
        }
    }

    void Update()
    {
        x = (rightHeld ? 1 : 0) - (leftHeld ? 1 : 0);
        y = (upHeld ? 1 : 0) - (downHeld ? 1 : 0);

        jumpButtonHeld = jumpHeld;
        jumpButtonDown = jumpPressed;
        swimButtonDown = jumpPressed;
        shootButtonDown = shootPressed;
        dashButtonDown = dashPressed;
        shieldButtonDown = shieldPressed;

        jumpPressed = false;
        shootPressed = false;
        dashPressed = false;
        shieldPressed = false;
    }
}
