using UnityEngine;

/// <summary>
/// The player's health, death and score, and what the player's collider touches: atoms heal or
/// refill energy, and falling onto an enemy stomps it.
/// </summary>
public class HitBox : MonoBehaviour {

	public SimpleHealth simplehealth;
	public float score;
	public float stunTime = 0.5f;

	private RaycastCharacterController controller;

	void Awake() {
		simplehealth = GetComponent<SimpleHealth>();
		controller = GetComponent<RaycastCharacterController>();
	}

	void Start() {
		// The player comes back where the level started it until something sets a new point.
		controller.RespawnVec3(transform.position);
	}

	public void Damage(int n) {
		simplehealth.Health -= n;
		controller.Stun(stunTime);

		if (simplehealth.Health <= 0) {
			Die();
		}
	}

	private void Die() {
		AudioSource audioSource = GetComponent<AudioSource>();
		audioSource.PlayOneShot(controller.diesound);

		transform.position = RaycastCharacterController.RespawnPoint;
		controller.Velocity = Vector2.zero;
		simplehealth.Health = simplehealth.maxHealth;

		audioSource.PlayOneShot(controller.respawnsound);
	}

	public void MaxHealthReturn() {
		simplehealth.Health = simplehealth.maxHealth;
	}

	public void ScoreAdd(float points) {
		score += points;
	}

	void OnTriggerEnter(Collider other) {
		if (other.tag == "AtomRed") {
			if (simplehealth.Health < simplehealth.maxHealth) {
				simplehealth.Health++;
			}
			Destroy(other.gameObject);
		} else if (other.tag == "AtomBlue") {
			if (simplehealth.energy < simplehealth.maxEnergy) {
				simplehealth.energy++;
			}
			simplehealth.energySlider.value = simplehealth.energy;
			Destroy(other.gameObject);
		}

		// A stomp needs the player falling with its feet above the middle of the enemy's collider;
		// a side or upward touch is left to the enemy's own trigger, which hurts the player.
		IEnemy enemy = other.GetComponent<IEnemy>();
		if (enemy != null && controller.Velocity.y < 0 && GetComponent<Collider>().bounds.min.y > other.bounds.center.y) {
			enemy.KillFromAbove(this, other);
		}
	}

}
