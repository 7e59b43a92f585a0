using UnityEngine;
using System.Collections;

[RequireComponent(typeof(EnemyMainEasyInput))]
public class EnemyMainEasy : RaycastCharacterController , IEnemy {
		
	public HitBox hb;	
	public GameObject ItemDrop;
	public GameObject DeathType;
	public int dmgammount;
	public float ScoreWorth;
	

	private bool hasHitPlayer = false;
	private int spawnchance;
	public int EnemyHP = 3;
	
	
	public bool Enraged = false;
	public Color EnrageColor;
	public Color RegColor;
	private Color currentColor;
	private SpriteRenderer BeetleSprite;
	
	private float duration = 5.0f;
	private float smoothness = 0.02f;
	
	
	private void Start()
	{

		BeetleSprite = transform.GetComponent<SpriteRenderer>();
		
		// The range excludes 5, so it gives 1 to 4. A roll of 2 or 3 makes half of these beetles
		// enraged, with 2 HP, 2 damage and 150 score instead of the inspector values.
		int enrageChance = Random.Range(1,5);
		if(enrageChance == 3 || enrageChance == 2){
			Enraged = true;
			EnemyHP = 2;	
			dmgammount = 2;
			ScoreWorth = 150;
			StartCoroutine( ColorStarter( ) );
		}
		
		// Later code casts characterInput to EnemyMainEasyInput; RequireComponent guarantees it is
		// present.
		characterInput = GetComponent<EnemyMainEasyInput>();
		
		//this should stop all controls that we dont want
		crouch.canCrouch = false; 
		ledgeHanging.canLedgeHang = false;
		wall.canWallJump = false;
		wall.canWallSlide = false;
		climbing.allowClimbing = false;
		
		//find the player
		hb = GameObject.FindWithTag("Player").GetComponent<HitBox>();
	}


	void OnDisable()
	{
		StopAllCoroutines();
		
	}
	
	void OnEnable()
	{
		// Only enraged beetles pulse; OnDisable stops the loop, so this restarts it.
		if(Enraged){
			StartCoroutine( ColorStarter( ) );
		}
	}

	
	
	private IEnumerator ColorStarter( )
	{
		while(true){
			yield return StartCoroutine( FadeToRegColor( ) );		
			yield return StartCoroutine( FadeToEnrageColor( ) );
		}
	}
	
	private IEnumerator FadeToRegColor()
	{
		 float i = 0.0f;
		 // A rate of 4 makes each fade a quarter second, so a full pulse takes half a second.
		 float rate = 4.0f;
		 while (i < 1.0f)
		 {
			 i += Time.deltaTime * rate;
			 BeetleSprite.color = Color.Lerp(EnrageColor, RegColor, i);
			 yield return null;
		 }
	}
	
	private IEnumerator FadeToEnrageColor()
	{
		 float i = 0.0f;
		 float rate = 4.0f;
		 while (i < 1.0f)
		 {
			 i += Time.deltaTime * rate;
			 BeetleSprite.color = Color.Lerp(RegColor, EnrageColor, i);
			 yield return null;
		 }
	}
	
	private void LateUpdate()
	{
		if(controllerActive)
		{
			frameTime = RaycastCharacterController.FrameTime;
			
			
			//we need to see if we are grounded FIRST
			bool grounded = IsGrounded(groundedLookAhead, true);
			
			if(stunTimer > 0)
			{
				//if we get stunned, we should turn around instead of trying to kill the player
				((EnemyMainEasyInput)characterInput).Jumper();
				// The timer counts down once per frame; until it reaches zero the stunned state is
				// forced and Jumper is called every frame.
				stunTimer -= frameTime;
				ForceSetCharacterState(CharacterState.STUNNED);
			}
			else 
				MoveInXDirection(grounded);
			
			MoveInYDirection(grounded);
		}
		
		UpdateAnimation();
	}
	
	//if it touches the player, the player takes damage
	void OnTriggerEnter(Collider other) {
		
		if(other.tag == "EnemyWall" )
		{
			
				((EnemyMainEasyInput)characterInput).direction *= -1f;
			
		}
		
		
		if (other.tag == "Player" ) 
		{ 
			// get the hit box to see if we have already hit the player
			HitBox hb = other.gameObject.GetComponent<HitBox>();
			if( hb != null && !hasHitPlayer){

				hb.Damage( dmgammount );
				
				//basically makes it so if the bug hit a player and were setting this to true so it cant hit the player again in this "spin" dmg dealings
				if(hb.simplehealth != null && hb.simplehealth.Health < -1){
					hasHitPlayer = true;
				}
				
				//the bug will turn around every time it hits something
					((EnemyMainEasyInput)characterInput).direction *= -1f;
				
				
				
			}
			
			
		}
		
		//bugs die from one hit by normal attack
		if (other.tag == "BasicShot" ) 
		{			
			DmgTaker(1);
		}
		
		//bugs die from one hit by shield attack
		if (other.tag == "ShieldShot" ) 
		{			
			DmgTaker(1);
		}
	}
	
	//simple damage system
	public void DmgTaker(int dmg)
	{	//makes the aggro speed the bugs up
		if( Enraged==true){
			Stun(.1f);
			// Each hit on an enraged beetle triples run speed again, so two hits make it nine
			// times the starting speed.
			movement.runSpeed = movement.runSpeed * 3;
		}else{
			Stun(.05f);
		}
			
		
		EnemyHP = EnemyHP - dmg;
		if( EnemyHP <= 0 )
		{
			StartCoroutine( DoDie( ) );
		}
	}
	
	//standard normal death
	public void Kill()
	{
		
		//set has hit player to true so this cant do anything else, like hurt the enemy again
		hasHitPlayer = true;
		
		
		GetComponent<Collider>().enabled = false;
		StartCoroutine( DoDie( ) );
	}
	
	//function call for death
	private IEnumerator DoDie()
	{	//add to the die score
		hb.ScoreAdd(ScoreWorth);
		
		spawnchance = Random.Range(1, 5);
		// Enraged beetles always drop an item; others drop one a quarter of the time.
		if(spawnchance == 1 || Enraged == true){
			//spawns items
			Instantiate (ItemDrop, transform.position, transform.rotation);
	
			//creates the death effect
			Instantiate (DeathType, transform.position, transform.rotation);
			
		}else{
			//creates the death effect
			Instantiate (DeathType, transform.position, transform.rotation);
		}
		
		if (Social.Active.localUser.authenticated) {
			GooglePlayGames.PlayGamesPlatform.Instance.Events.IncrementEvent ("YOUR_PLAY_GAMES_EVENT_ID", 1);
		}
		
		
		if(GetComponent<Renderer>() != null)
			GetComponent<Renderer>().enabled = false;
		
		GetComponent<Collider>().enabled = false;
		
		if(GetComponent<ParticleSystem>() != null)
			GetComponent<ParticleSystem>().Play();
		
		

		
		//wait a moment until removing this enemy
		yield return new WaitForSeconds( ((EnemyMainEasyInput)characterInput).stunTime );
		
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
					// This only bounces the player at the input's bounceVelocity; this path does
					// not call Kill.
					me.GetComponent<Collider>().enabled = false;
					
					//bounce on the enemy
					CharacterStateMachine.Velocity = new Vector2( CharacterStateMachine.Velocity.x, ((EnemyMainEasyInput)characterInput).bounceVelocity );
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
