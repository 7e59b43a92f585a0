/*
 * Adds speed to a character's velocity at most once per DoUpdate, when a downward ray hits the
 * platform.
 */
using UnityEngine;

public class SlidingPlatform : Platform {

    public Vector2 speed;

    private bool alreadyAdded = false;

    protected override void DoUpdate()
    {
        // Clearing the flag here lets the next frame add speed again.
        alreadyAdded = false;
    }

    public override void DoAction(RaycastCollider collider, RaycastCharacterController character)
    {
        if (!alreadyAdded && collider.direction == RC_Direction.DOWN)
        {
            character.Velocity += speed;
            alreadyAdded = true;
        }
    }

}
