/*
 * The top rung of a ladder, which acts as ground unless the character is climbing or pressing
 * down.
 */
using UnityEngine;

public class TopStepPlatform : LadderCollider {

    private bool actAsGround = true;

    public override bool overrideX { get { return !actAsGround; } }

    public override Transform ParentOnStand(RaycastCharacterController character)
    {
        // This is decided each time a character stands on the step, so the latest one to do so
        // sets overrideX for this instance.
        if (character.StartedClimbing || character.characterInput.y < 0f)
        {
            actAsGround = false;
        }
        else
        {
            actAsGround = true;
        }

        return transform;
    }

}
