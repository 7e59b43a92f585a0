using UnityEngine;

public class Enemy_Dmg : MonoBehaviour {
	// How much damage do the enemies do when they hit the player?
	public int power_lvl;
	
	/// <summary>
	/// Runs once each time a collider enters this trigger, not on every frame while the two
	/// overlap.
	/// </summary>
	void OnTriggerEnter(Collider other){
		// Did you hit a hitbox?
		HitBox health = other.gameObject.GetComponent<HitBox>();
		// Colliders without a HitBox, such as scenery, are ignored.
		if (health != null) health.Damage(power_lvl);
		// As you can see there is no else! that is so invincibility can work properly, which uses the same triggers!
	}
}
