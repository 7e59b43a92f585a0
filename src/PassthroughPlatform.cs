/*
 * Lets a character standing on the platform drop through by holding down, and also by pressing
 * jump when requireJump is set.
 */
using UnityEngine;

public class PassthroughPlatform : Platform {

    public bool requireJump = false;
    public float fallThroughTime = 1.5f;

    public override void DoAction(RaycastCollider collider, RaycastCharacterController character)
    {
        if (character.FallThroughTimer <= 0f && collider.direction == RC_Direction.DOWN && character.characterInput.y < 0f)
        {
            if (!requireJump || character.characterInput.jumpButtonDown)
            {
                // While this timer is above zero, this branch cannot fire again.
                character.FallThroughTimer = fallThroughTime;
                character.characterInput.CancelJump();
            }
        }
    }

}
