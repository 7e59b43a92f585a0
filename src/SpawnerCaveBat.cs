using UnityEngine;

/// <summary>
/// Spawns a bat every SpawnRate seconds while enabled. CamSet enables it and sets SpawnRate on
/// levels with bats.
/// </summary>
public class SpawnerCaveBat : MonoBehaviour {

	public GameObject bat;
	public float SpawnRate = 5f;

	private float timer;

	void Update() {
		timer += Time.deltaTime;

		// SpawnRate is read each time, so a rate set after enabling applies to the first bat.
		if (timer >= SpawnRate) {
			timer -= SpawnRate;
			Instantiate(bat, transform.position, transform.rotation);
		}
	}

}
