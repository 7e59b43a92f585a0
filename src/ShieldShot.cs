using UnityEngine;
using System.Collections;

/// <summary>
/// The player's shield: while on, its ShieldShot-tagged trigger hurts the enemies it touches.
/// </summary>
public class ShieldShot : MonoBehaviour {

	public bool shieldisON;
	public float shieldTime = 2f;

	void Start() {
		SetShield(false);
	}

	public void EnableShieldShot() {
		StartCoroutine(ShieldRoutine());
	}

	private IEnumerator ShieldRoutine() {
		SetShield(true);
		yield return new WaitForSeconds(shieldTime);
		SetShield(false);
	}

	private void SetShield(bool on) {
		GetComponent<Collider>().enabled = on;
		foreach (Renderer r in GetComponentsInChildren<Renderer>()) {
			r.enabled = on;
		}
		shieldisON = on;
	}

}
