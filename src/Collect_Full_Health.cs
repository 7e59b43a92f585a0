/*
 * Calls MaxHealthReturn on an entering HitBox, then destroys itself regardless.
 */
using UnityEngine;

public class Collect_Full_Health : MonoBehaviour {

	void OnTriggerEnter(Collider other) {
		HitBox health = other.gameObject.GetComponent<HitBox>();
		if (health != null) {
			health.MaxHealthReturn();
		}
		Destroy(this.gameObject);
	}
}
