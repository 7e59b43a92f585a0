/*
 * Moves a cannon shell that waits two seconds, glides toward endpoint, and destroys itself after
 * six seconds. A trigger contact either damages a Player-tagged HitBox and ends the shell, or
 * costs one hit point per BasicShot or ShieldShot until DoDie spawns DeathType and removes the
 * shell.
 */
using UnityEngine;
using System.Collections;

public class AmmoSimpleCannon : MonoBehaviour, IEnemy {
 	private RaycastCharacterController RCC;
	private float shotx, shoty, ntz;
	private GameObject player;
	public GameObject DeathType;
	public float speed = 8, realspeed = 0.1f;
	public int EnemyHP = 2;
	public int EnemyDmg = 2;
	public float decayTimer = 10;
	public bool goingRight = true;
	private Vector2 Vel;
	public Vector3 endpoint;
	public SpriteRenderer sprites;
	private int CurrentDirection = 1;
	void Awake() {
			sprites = GetComponent<SpriteRenderer>();

		if (!goingRight) {
			sprites.flipX = true;
		}
	}
	
	// Use this for initialization
	void Start () {
		if (!goingRight) {
			sprites.flipX = true;
		}

		StartCoroutine (MoveAtSpeedCoroutine (speed));
		StartCoroutine(DeathStart ());
	}

	IEnumerator DeathStart () {
		if (!goingRight) {
			sprites.flipX = true;
		}

		// Counts scaled time, so the lifetime stops while timeScale is 0.
		float i = 0.0f;
		while (i < 6.0f) {
			i += Time.deltaTime;
			yield return null;
		}
		Destroy (gameObject);
	}

	/// <summary>
	/// The parameter hides the speed field, so speed is read only once, when Start begins this
	/// coroutine.
	/// </summary>
	public IEnumerator MoveAtSpeedCoroutine(float speed) {
		if (!goingRight) {
			sprites.flipX = true;
		}
		
		yield return new WaitForSeconds (2.0f);

		while (true) {
			// MoveTowards never overshoots, so the shell stops at endpoint until its lifetime
			// ends.
			transform.position = Vector3.MoveTowards (transform.position, endpoint, speed * Time.deltaTime);
			yield return 0;
		}
	}
	
	void OnTriggerEnter(Collider other) {
		if (other.tag == "Player") {
			HitBox health = other.gameObject.GetComponent<HitBox>();
			if (health != null) {
				health.Damage (EnemyDmg);
			
				Instantiate(DeathType, transform.position, Quaternion.identity);
					Destroy(gameObject);
			}
		}

		if (other.tag == "BasicShot") {
			DmgTaker (1);
		}
		if (other.tag == "ShieldShot")
		{
			DmgTaker(1);
		}
	}

	public void DmgTaker(int dmg){
		// With the default EnemyHP of 2, the second shot reaches 0 and starts DoDie.
		EnemyHP -= dmg;
		if (EnemyHP <= 0) {
			StartCoroutine(DoDie());
		}
	}
	public void Kill() {
		StartCoroutine (DoDie());
	}
	IEnumerator DoDie() {
		Instantiate(DeathType, transform.position, transform.rotation);
		Destroy (gameObject);
		yield return null;
	}
	public void KillFromAbove(HitBox other, Collider me) {
		
	}

	public void KillFromBelow(float force) {
	}
}
