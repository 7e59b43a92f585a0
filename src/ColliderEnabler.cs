/*
 * Switches this object and its descendants on or off, depending on whether the main camera lies
 * within distance. The check runs every 1.5 seconds, starting after 0.5 seconds.
 */
using UnityEngine;

public class ColliderEnabler : MonoBehaviour {
	private Transform[] childrenlist;
	public float distance = 30;
	void Awake() {
		childrenlist = gameObject.GetComponentsInChildren<Transform> (true);
			foreach (Transform child in childrenlist)
			{
				child.gameObject.SetActive (true);
			}
		InvokeRepeating  ("ColliderChecker", 0.5f, 1.5f);
		}

		void Start () {
		childrenlist = gameObject.GetComponentsInChildren<Transform> (true);
		foreach (Transform child in childrenlist)
		{
			child.gameObject.SetActive (true);
		}
	}

	public void ColliderChecker() {
		// Rebuilt on each check with inactive objects included, so objects switched off by the
		// last check are found again.
		childrenlist = gameObject.GetComponentsInChildren<Transform> (true);
		
		if (childrenlist.Length <= 0) {
			Destroy(gameObject);
		}
		
		if (Vector3.Distance (transform.position, Camera.main.transform.position) < distance) {
			foreach (Transform child in childrenlist)
			{
				child.gameObject.SetActive (true);
			}
		} else {
			foreach (Transform child in childrenlist)
			{
				child.gameObject.SetActive (false);
			}
		}
	}
}
