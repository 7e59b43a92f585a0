/*
 * Calls MaxHealthReturn on the HitBox of a Player-tagged collider entering this trigger, then
 * destroys this object.
 */
using UnityEngine;

public class CollectRespawner : MonoBehaviour {

	void OnTriggerEnter(Collider other) {
		
		
		if(other.tag == "Player")
		{
			
			HitBox health = other.gameObject.GetComponent<HitBox>();
			
			if (health!=null)
			{
				
				health.MaxHealthReturn();
				

				
			}
			
			Destroy(this.gameObject);
			
		}
		

	}


}
