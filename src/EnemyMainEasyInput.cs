using UnityEngine;

/// <summary>
/// The beetle's input: it always walks in direction, and jumps only when told to.
/// </summary>
public class EnemyMainEasyInput : RaycastCharacterInput {

	// +1 right, -1 left; EnemyMainEasy flips it at walls and at the player.
	public float direction = 1f;
	// How long the dying beetle stays before it is removed.
	public float stunTime = 0.5f;
	// Upward speed given to a player who lands on the beetle.
	public float bounceVelocity = 10f;

	void Update() {
		x = direction;
		jumpButtonDown = false;
		jumpButtonHeld = false;
	}

	// Called from EnemyMainEasy.LateUpdate just before it moves in y, so the press lasts this frame.
	public void Jumper() {
		jumpButtonDown = true;
	}

}
