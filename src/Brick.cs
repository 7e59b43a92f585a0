/*
 * When a character hits the brick with an upward ray, it turns off its collider and renderer,
 * playing particles if any are assigned.
 */
using UnityEngine;

public class Brick : Platform {

    public ParticleSystem particles;
    public BoxCollider myCollider;
    public MeshRenderer myRenderer;

    public override void DoAction(RaycastCollider collider, RaycastCharacterController character)
    {
        if (collider.direction == RC_Direction.UP)
        {
            if (particles != null) { particles.Play(); }

            myCollider.enabled = false;
            myRenderer.enabled = false;
        }
    }

}
