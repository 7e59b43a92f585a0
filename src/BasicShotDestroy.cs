/*
 * Detaches a particle effect when enabled, plays it, and destroys it once playback stops.
 */
using UnityEngine;

public class BasicShotDestroy : MonoBehaviour {
	void OnEnable()
	{
		transform.parent = null;
		GetComponent<ParticleSystem>().Play();
	}
	
	void LateUpdate()
	{
		if(!GetComponent<ParticleSystem>().isPlaying)
			Destroy(gameObject);
	}
}
