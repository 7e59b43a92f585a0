using UnityEngine;
using System.Collections;

/// <summary>
/// Follows the player smoothly, keeping the view centred testnum2 above it.
/// </summary>
public class SmoothCamera2D : MonoBehaviour {

	public float testnum2;
	public float dampTime = 0.15f;

	private Vector3 velocity = Vector3.zero;

	private IEnumerator Start() {
		Transform target = GameObject.Find("Teddy_main").transform;

		while (true) {
			// The player moves in its LateUpdate, so the camera follows at the end of the frame.
			yield return new WaitForEndOfFrame();

			Vector3 destination = new Vector3(target.position.x, target.position.y + testnum2, transform.position.z);
			transform.position = Vector3.SmoothDamp(transform.position, destination, ref velocity, dampTime);
		}
	}

}
