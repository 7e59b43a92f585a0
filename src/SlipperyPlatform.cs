/*
 * Applies its drag to a character standing on it (a downward ray hit), at most once between
 * DoUpdate calls.
 */
using UnityEngine;

public class SlipperyPlatform : Platform {

    public float drag;
    private bool alreadyAdded = false;

    protected override void DoUpdate()
    {
        // Clearing the flag re-arms DoAction for the next round of ray hits.
        alreadyAdded = false;
    }

    public override void DoAction(RaycastCollider collider, RaycastCharacterController character)
    {
        if (!alreadyAdded && collider.direction == RC_Direction.DOWN)
        {
            character.SetDrag(drag);
            alreadyAdded = true;
        }
    }

}
