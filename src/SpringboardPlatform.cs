/*
 * Bounces Player-tagged objects that enter its trigger, while ray hits do nothing.
 */
using UnityEngine;

public class SpringboardPlatform : Platform {

    public float springForce = 20f;

    public override void DoAction(RaycastCollider collider, RaycastCharacterController character) { }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            RaycastCharacterController character = other.gameObject.GetComponent<RaycastCharacterController>();
            // This replaces the vertical speed rather than adding to it, so a fall at any speed
            // becomes the same bounce, and horizontal speed is kept.
            character.Velocity = new Vector3(character.Velocity.x, springForce);
        }
    }
}
