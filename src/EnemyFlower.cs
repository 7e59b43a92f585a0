/*
 * Runs a stationary shooting enemy that fires projectiles on a loop, takes damage from shots,
 * awards score and drops items when it dies. The TrueFire coroutine starts from Start and
 * OnEnable, and OnDisable stops it. Each shot raises the Fire animator flag, spawns ammo after a
 * delay and lowers the flag again. Shots reach DmgTaker from OnTriggerEnter, and the player
 * reaches Kill through KillFromAbove or KillFromBelow. Every path ends in DoDie, which adds score,
 * spawns drops and an effect, and destroys the parent object.
 */
using UnityEngine;
using System.Collections;

public class EnemyFlower : MonoBehaviour, IEnemy {

	public GameObject ItemDrop;
	public GameObject DeathType;
	public int EnemyDmg;
	public int EnemyHP = 1;
	public float FireRate = 2.0f;
	public Transform EndPoint1;
	public Transform EndPoint2;
	public Transform EndPoint3;
	public GameObject Ammo;
	public bool hasHitPlayer = false;
	public float spawnchance;
	public float bounceVol;
	public float DropChance = 5; 
	public HitBox hb;
	public float ScoreWorth;
	public Animator anim;
	public GameObject Ammospawn;
	private void Awake()
	{
		anim = GetComponent<Animator>();
		
		if (Application.loadedLevel != 0) {
			// The player's HitBox is looked up only outside scene index 0, so hb can stay null
			// there, and DoDie checks it before adding score.
			hb = GameObject.FindWithTag ("Player").GetComponent<HitBox> ();
		}
		EndPoint1 = transform.Find ("P1");
		EndPoint2 = transform.Find ("P2");
		EndPoint3 = transform.Find ("P3");
	}
	
	// Use this for initialization
	void Start () {
		anim = GetComponent<Animator>();
		
		if (Application.loadedLevel != 0) {
			hb = GameObject.FindWithTag ("Player").GetComponent<HitBox> ();
		}
		EndPoint1 = transform.Find ("P1");
		EndPoint2 = transform.Find ("P2");
		EndPoint3 = transform.Find ("P3");
		// Unity calls OnEnable before Start, so a firing loop is already running here; stopping it
		// first keeps two loops from firing at once.
		StopAllCoroutines ();
		StartCoroutine ("TrueFire");
	}
	
	void OnDisable()
	{
		StopAllCoroutines ();
	}
	
	void  OnEnable()
	{
		StartCoroutine("TrueFire");
	}
	
	/// <summary>
	/// Each cycle lasts 0.5 s plus FireRate, so the default of 2.0 gives one shot every 2.5 s.
	/// </summary>
	private IEnumerator TrueFire()
	{ 
		while (true) {
			anim.SetBool ("Fire", true);
			yield return new WaitForSeconds (0.5f);
			FireTheThing ();
			yield return new WaitForSeconds (FireRate);
		}
	}
	
	private void FireTheThing () {
		if (gameObject.activeInHierarchy) {
			Ammo.transform.rotation = transform.rotation;
			GameObject g = Instantiate(Ammo, Ammospawn.transform.position, transform.rotation);
			Ammo3D bullet = g.GetComponent<Ammo3D>();
			// The spawned projectile gets this enemy's three child points P1, P2 and P3, which
			// Awake and Start found by name.
			bullet.AmmoEnd3 = EndPoint3;
			bullet.AmmoEnd = EndPoint1;
			bullet.AmmoEnd2 = EndPoint2;
			// Lowering the flag after the shot lets the next cycle's SetBool(true) change the
			// animator state again.
			anim.SetBool ("Fire", false);
			
		}
		
	}

	//if it touches the player, the player takes damage
	void OnTriggerEnter(Collider other) {
		
		if (other.tag == "Player" ) 
		{ 
			// lose a life
			HitBox hb = other.gameObject.GetComponent<HitBox>();
			if (hb != null)
				hb.Damage( EnemyDmg );
		}
		
		//dies from one hit by normal attack
		if (other.tag == "BasicShot" ) 
		{			
			// With the default EnemyHP of 1, a basic shot (1) and a shield shot (4) each kill in
			// one hit.
			DmgTaker(1);
		}

		//can one hit with shield attack
		if (other.tag == "ShieldShot" ) 
		{			
			DmgTaker(4);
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
		if(hb)
		{
			hb.ScoreAdd(ScoreWorth);
		}
		// Colliders are switched off so that no further triggers reach this enemy during the short
		// wait before removal.
		foreach (Collider cc in GetComponents<Collider>()) {
			cc.enabled = false;
		}
		
		//for playgames achievements
		if (Social.Active.localUser.authenticated) {
			GooglePlayGames.PlayGamesPlatform.Instance.Events.IncrementEvent ("YOUR_PLAY_GAMES_EVENT_ID", 1);
		}
		
		// The integer overload excludes the upper bound, so DropChance 5 gives a value from 1 to
		// 4: a 1 in 4 chance of five drops, otherwise three. Each drop is offset by up to 0.01
		// sideways and 0.02 upward.
		spawnchance = Random.Range (1, (int)DropChance);
	   if (spawnchance == 1) {
			//spawns items
			Instantiate (ItemDrop, transform.position + new Vector3 (Random.Range (-0.01f, 0.01f), Random.Range (0.0f, 0.02f), 0), transform.rotation);
			Instantiate (ItemDrop, transform.position + new Vector3 (Random.Range (-0.01f, 0.01f), Random.Range (0.0f, 0.02f), 0), transform.rotation);
			Instantiate (ItemDrop, transform.position + new Vector3 (Random.Range (-0.01f, 0.01f), Random.Range (0.0f, 0.02f), 0), transform.rotation);
			Instantiate (ItemDrop, transform.position + new Vector3 (Random.Range (-0.01f, 0.01f), Random.Range (0.0f, 0.02f), 0), transform.rotation);
			Instantiate (ItemDrop, transform.position + new Vector3 (Random.Range (-0.01f, 0.01f), Random.Range (0.0f, 0.02f), 0), transform.rotation);
	
			//creates the death effect
			Instantiate (DeathType, transform.position, transform.rotation);
			
		} else {
			//spawns items
			Instantiate (ItemDrop, transform.position + new Vector3 (Random.Range (-0.01f, 0.01f), Random.Range (0.0f, 0.02f), 0), transform.rotation);
			Instantiate (ItemDrop, transform.position + new Vector3 (Random.Range (-0.01f, 0.01f), Random.Range (0.0f, 0.02f), 0), transform.rotation);
			Instantiate (ItemDrop, transform.position + new Vector3 (Random.Range (-0.01f, 0.01f), Random.Range (0.0f, 0.02f), 0), transform.rotation);

			//creates the death effect
			Instantiate (DeathType, transform.position, transform.rotation);
		}
		
		
		
		//wait a moment until removing this enemy
		yield return new WaitForSeconds( 0.03f );
		
		//destroys the enemies self
		Destroy( transform.parent.gameObject );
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
				
				if( CharacterStateMachine != null ) 
				{
					me.GetComponent<Collider>().enabled = false;
					this.Kill();
					// The bounce keeps the player's horizontal velocity and replaces only the
					// vertical part with bounceVol.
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
