using UnityEngine;

public interface IEnemy {

	void Kill();

	//death using dynamic collider: the player fell onto me
	void KillFromAbove(HitBox other, Collider me);

	void KillFromBelow(float force);

}
