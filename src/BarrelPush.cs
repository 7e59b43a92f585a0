/*
 * Pushes this rigidbody away from a characterLayer object that hits it while nearly still, using
 * an instant horizontal velocity change.
 */
using UnityEngine;

public class BarrelPush : MonoBehaviour {

	public int characterLayer;
	public float pushForce = 1f;
	public float sleepVelocity = 1f;

	void OnCollisionEnter(Collision info) {
		if (Mathf.Abs (GetComponent<Rigidbody>().velocity.x) < sleepVelocity) {
			if (info.gameObject.layer == characterLayer) {
				// A collider to the right gives a leftward push; otherwise, including equal x, a
				// rightward one.
				if (info.gameObject.transform.position.x > transform.position.x) {
					GetComponent<Rigidbody>().AddForce (-1f * pushForce, 0f, 0f, ForceMode.VelocityChange);
				}
				else {
					GetComponent<Rigidbody>().AddForce (pushForce, 0f, 0f, ForceMode.VelocityChange);
				}
			}
		}
	}
}
