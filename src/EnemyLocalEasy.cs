using UnityEngine;
using System.Collections;

public class EnemyLocalEasy : MonoBehaviour ,  IEnemy {
	
	public int dmgammount;
	public Vector3 pointB;
	public Vector3 pointA;
	public Vector3 animationRIGHT;
	public Vector3 animationLEFT;
	public float timey;
	private float newScalex;
	private bool hasHitPlayer = false;
	private float old_pos;
	private Transform anotherTransform;
	public float bounceVol = 14.0f;
	
	private void Awake()
	{
		// This is seeded here so the first Update sees no movement and keeps the starting scale.
		old_pos = transform.position.x;
	}
	
	// Update is called once per frame
	private void  Update () {
		
		if (old_pos < transform.position.x)
			transform.localScale = animationRIGHT;
		
		if (old_pos > transform.position.x)
			transform.localScale = animationLEFT;
		
		old_pos = transform.position.x;
			
	}
	
	/// <summary>
	/// It ping-pongs forever between the start and pointB, each leg taking timey seconds; both are
	/// local positions, relative to the parent.
	/// </summary>
	private IEnumerator  Start (){
		pointA = transform.localPosition;
		while (true) {
			yield return StartCoroutine(MoveObject(transform, pointA, pointB, timey));
			yield return StartCoroutine(MoveObject(transform, pointB, pointA, timey));
		}
	}
	private IEnumerator  MoveObject (Transform thisTransform, Vector3 startPos, Vector3 endPos, float time){
		float i = 0.0f;
		float rate = 1.0f/time;
		while (i < 1.0f) {
			// Lerp clamps i, so overshooting 1 in the last frame lands exactly on endPos.
			i += Time.deltaTime * rate;
			thisTransform.localPosition = Vector3.Lerp(startPos, endPos, i);
			yield return null;
		}
	}
	//if it touches the player, the player takes damage
	void OnTriggerEnter(Collider other) {

		if (other.tag == "Player" ) 
		{ 
			// lose a life
			HitBox hb = other.gameObject.GetComponent<HitBox>();
			if (hb != null) 
				hb.Damage( dmgammount );
		}

	}

	
	//standard normal death
	public void Kill()
	{
		// This marks the enemy as spent, so later KillFromAbove or KillFromBelow calls do nothing.
		hasHitPlayer = true;
		GetComponent<Collider>().enabled = false;
		StartCoroutine( DoDie( ) );
	}
	
	//hides the enemy before removing it
	private IEnumerator DoDie()
	{	
		// The enemy is hidden at once and removed 0.5 s later; it awards no score and drops
		// nothing.
		if( GetComponent<Renderer>() != null )
			GetComponent<Renderer>().enabled = false;
	
		//wait a moment until removing this enemy
		yield return new WaitForSeconds( .5f );
		
		//destroys the enemies self
		Destroy( gameObject );
	} 
	
	//death using dynamic collider
	public void KillFromAbove(HitBox other, Collider me)
	{
		if( !hasHitPlayer && other != null  )
		{
			if( other.simplehealth != null )
			{
				//Grab the character controller of the player.
				RaycastCharacterController CharacterStateMachine = other.simplehealth.GetComponent<RaycastCharacterController>();
				
				if( CharacterStateMachine != null) 
				{
					me.GetComponent<Collider>().enabled = false;
					this.Kill();
					CharacterStateMachine.Velocity = new Vector2( CharacterStateMachine.Velocity.x, bounceVol );
				}
			}
		}
	}
	
	//death using floor blade thing
	public void KillFromBelow( float force ) 
	{
		if( !hasHitPlayer )
			this.Kill();
	}
}
