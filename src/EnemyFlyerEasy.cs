using UnityEngine;
using System.Collections;

public class EnemyFlyerEasy : MonoBehaviour ,  IEnemy {

	public GameObject ItemDrop;
	public GameObject DeathType;
	public int EnemyDmg;
	public int EnemyHP = 1;
	public float bounceVol = 14.0f;
	public Vector3 pointB;
	public Vector3 pointA;
	public Vector3 animationRIGHT;
	public Vector3 animationLEFT;
	public float timey;
	private float newScalex;
	private bool hasHitPlayer = false;
	private float old_pos;
	private Transform anotherTransform;
	private int spawnchance;
	private GameObject player;
	
	public Transform target;
	public HitBox hb;
	public float ScoreWorth;
	
	Vector3 velocity = Vector3.zero;
	public float distance = 30.0f;
	public float dampTime = 0.5f;
	private bool chase = true;
	
	void Start () {
		old_pos = transform.position.x;
		
		// The player is found by object name, not tag. hb and target are used unchecked later, so
		// an object named Teddy_main must exist.
		player = GameObject.Find ("Teddy_main");
		hb = player.GetComponent<HitBox> ();
		
		target = player.transform;
		pointA = transform.position;

	}
	
	
	void FixedUpdate () {
		
		// Chasing resumes on reaching the spawn point or when Returner's timer ends, whichever
		// comes first.
		if (!chase && (transform.position == pointA)) {			
			chase = true;
			
		}	
		// Beyond distance (30 by default) the flyer holds still, both when chasing and when
		// returning.
		if (Vector3.Distance(transform.position, target.transform.position) < distance) {						
			if (chase) {
				// It moves 0.01 units per physics step; at the default 50 steps a second that is
				// 0.5 units per second.
				transform.position = Vector3.MoveTowards(transform.position, target.position, 0.01f);
			transform.position = new Vector3(Mathf.Clamp(transform.position.x, -1000, 1000), Mathf.Clamp(transform.position.y, -1000, 1000), transform.position.z);
					}
			else{
				transform.position = Vector3.SmoothDamp(transform.position, pointA, ref velocity, dampTime);
				transform.position = new Vector3(Mathf.Clamp(transform.position.x, -1000, 1000), Mathf.Clamp(transform.position.y, -1000, 1000), transform.position.z);
			}
		}
		// It faces the way it moved since the last step; with no horizontal change it keeps the
		// current scale.
		if (old_pos < transform.position.x)
			transform.localScale = animationRIGHT;
		
		if (old_pos > transform.position.x)
			transform.localScale = animationLEFT;
		

		old_pos = transform.position.x;

	
	}
	private IEnumerator Returner()
	{		
		yield return new WaitForSeconds( Random.Range(4f, 6f) );
		
		chase = true;
	} 
	//if it touches the player, the player takes damage
	void OnTriggerEnter(Collider other) {
		
		if (other.tag == "Player" ) 
		{ 
			// lose a life
			HitBox hb = other.gameObject.GetComponent<HitBox>();
			if (hb != null)
				hb.Damage( EnemyDmg );
			// After a hit it backs off toward its spawn for 4 to 6 seconds instead of staying on
			// the player.
			chase = false;
			StartCoroutine( Returner( ) );
		}
		
		//flying bugs die from one hit by normal attack
		if (other.tag == "BasicShot" ) 
		{			
			DmgTaker(1);
		}
		
		if (other.tag == "ShieldShot" ) 
		{			
			DmgTaker(1);
		}
		
	}
	
	//simple damage system
	public void DmgTaker(int dmg)
	{	
		EnemyHP -= dmg;
		if( EnemyHP <= 0 )
		{
			StartCoroutine( DoDie( ) );
		}
	}
	
	//standard normal death
	public void Kill()
	{
		
		StartCoroutine( DoDie( ) );
	}
	
	//function call for death
	private IEnumerator DoDie()
	{
		// Colliders are switched off so no further hits register during the short wait before
		// removal.
		foreach (Collider cc in GetComponents<Collider>())
			cc.enabled = false;
		
		//for playgames achievements
		if (Social.Active.localUser.authenticated) {
			GooglePlayGames.PlayGamesPlatform.Instance.Events.IncrementEvent ("YOUR_PLAY_GAMES_EVENT_ID", 1);
		}
		
		hb.ScoreAdd(ScoreWorth);
		
		// The integer overload excludes the upper bound, giving 1 to 4, so the drop chance is one
		// in four.
		spawnchance = Random.Range(1, 5);
		if (spawnchance == 1) {
		//spawn items
		Instantiate( ItemDrop, transform.position, transform.rotation);
		//spawn boom effect
		Instantiate( DeathType, transform.position, transform.rotation);
		}else{
			//spawn boom effect
			Instantiate( DeathType, transform.position, transform.rotation);
		}
		//wait a moment until removing this enemy
		yield return new WaitForSeconds( 0.03f );
		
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
