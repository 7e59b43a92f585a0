using UnityEngine;

public class CollectRespawner : MonoBehaviour {

	void OnTriggerEnter(Collider other) {
		
		
		// Only an object tagged Player with a HitBox gets full health; a Player without one still
		// consumes the pickup.
		if(other.tag == "Player")
		{
			
			HitBox temp = other.gameObject.GetComponent<HitBox>();
			
			if (temp!=null)
			{
				
				temp.MaxHealthReturn();
				

				
			}
			
			Destroy(this.gameObject);
			
		}
		

	}


}
