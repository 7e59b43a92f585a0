/*
 * Moves a player shot toward the EndRight or EndLeft scene marker, chosen from the player's facing
 * at spawn. Awake finds the player and markers by name, and Start caches the marker positions.
 * FixedUpdate steps the shot and counts down its lifetime; expiry or an Enemy-tagged trigger hides
 * the shot and destroys it three seconds later.
 */
using UnityEngine;

public class BasicShot : MonoBehaviour {
	public GameObject EndRight;
	public GameObject EndLeft;
 	private RaycastCharacterController RCC;
	private float shotx, shoty;
	public bool goingRight;
	private float ntz;
	private GameObject player;
	public Vector3 VECRight;
	public Vector3 VECLeft;
	public float speed = 8, realspeed = 0.1f, decayTimer = 2;
	public Renderer[] gameobjs;



	
	void Awake() {
		GetComponent<AudioSource>().Play ();

		player = GameObject.Find ("Teddy_main");
		EndRight = GameObject.Find ("EndRight");
		EndLeft = GameObject.Find ("EndLeft");

		// A CurrentDirection of 0 matches neither test, leaving goingRight at its serialized
		// value.
		if (player.GetComponent<RaycastCharacterController> ().CurrentDirection > 0) {
			goingRight = true;
		}
		
		if (player.GetComponent<RaycastCharacterController> ().CurrentDirection < 0) {
			goingRight = false;
		}

		gameobjs = GetComponentsInChildren<Renderer> ();
		
	}

	// Use this for initialization
	void Start () {
		VECRight = EndRight.transform.position;
		VECLeft = EndLeft.transform.position;
	}

	void FixedUpdate() {
		if (goingRight) {
			// Moves a fixed realspeed per physics step, 0.1 units by default, whatever the step
			// length.
			transform.position = Vector3.MoveTowards (transform.position, VECRight, realspeed);
		} else {
			transform.localScale = new Vector3(-1,1);
			transform.position = Vector3.MoveTowards (transform.position, VECLeft, realspeed);
		}


		if (decayTimer <= 0) {
			foreach(Renderer childRenderer in gameobjs)
			{
				if (childRenderer.gameObject.activeInHierarchy)
				{
					childRenderer.gameObject.SetActive(false);
				}
			}
			gameObject.GetComponent<Collider>().enabled = false;
			gameObject.GetComponent<Renderer>().enabled = false;
			Destroy (gameObject, 3);
		}
		// Inside FixedUpdate deltaTime is the fixed step, so the default decayTimer of 2 runs out
		// after 0.2 seconds.
		decayTimer -= 10 * Time.deltaTime;
	}
	
	void OnTriggerEnter(Collider other) {
		if (other.tag == "Enemy") {
			foreach(Renderer childRenderer in gameobjs)
			{
				if (childRenderer.gameObject.activeInHierarchy)
				{
					childRenderer.gameObject.SetActive(false);
				}
			}
			gameObject.GetComponent<Collider>().enabled = false;
			gameObject.GetComponent<Renderer>().enabled = false;
			Destroy (gameObject, 3);
		}
	}
}
