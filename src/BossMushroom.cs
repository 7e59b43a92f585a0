/*
 * A boss that cycles through spawning jellies, an immune sleep and a firing phase, and takes shot
 * damage only while cantakedmg is open. OnEnable and Start both launch BossFightStart, which
 * waits, switches to the boss music, then loops the three phases; each phase sets the Animator's
 * Spawn, Immune and Attack flags. Hits go through DmgTaker, which flashes the sprite and starts
 * DoDie at zero HP. DoDie scores, disables colliders and drops items, then hands off to
 * SuperDeath, which plays a burst of death effects before destroying the boss.
 */
using UnityEngine;
using System.Collections;

public class BossMushroom : MonoBehaviour, IEnemy {

	public GameObject ItemDrop;
	public GameObject DeathType;
	public int EnemyDmg;
	public Transform EndPoint1;
	public Transform EndPoint2;
	public Transform EndPoint3;
	public Transform EndPoint4;
	public GameObject MushroomJelly;
	public AudioClip dmgsound;
	public AudioClip deathsound;
	public AudioClip bossmusic;
	public bool hasHitPlayer = false;
	public float DropChance = 5f;
	public float spawnchance = 0f;
	public float bounceVol = 0f;
	/// <summary>
	/// Gates shot damage in OnTriggerEnter only; DmgTaker does not check it, so Kill and direct
	/// DmgTaker calls bypass it.
	/// </summary>
	public bool cantakedmg = false;
	/// <summary>
	/// Replaced in Start by the HitBox on the object tagged Player; DoDie credits ScoreWorth to it.
	/// </summary>
	public HitBox hb;
	public float ScoreWorth = 0f;
	public int EnemyHP = 1;

	//Animations.
	public Animator anim;

	public GameObject MainAmmo;
	public GameObject AmmoSpawnPoint;

	public Color DmgTakenColor;
	public Color RegColor;

	private SpriteRenderer BossSprite;
	public GameObject[] spawned;

	void Start () {

		anim = GetComponent<Animator>();
		BossSprite = transform.GetComponent<SpriteRenderer> ();
		hb = GameObject.FindWithTag ("Player").GetComponent<HitBox> ();
		// P1 to P4 must be children of the boss, because the spawn phase reads all four.
		EndPoint1 = transform.Find ("P1");
		EndPoint2 = transform.Find ("P2");
		EndPoint3 = transform.Find ("P3");
		EndPoint4 = transform.Find ("P4");
		// OnEnable runs before Start and has already begun the fight, so stopping first and starting
		// again keeps a single fight loop running.
		StopAllCoroutines ();
		StartCoroutine (BossFightStart ());
	}
	/// <summary>
	/// Stopping every coroutine halts the fight loop and any death sequence in progress; OnEnable
	/// then starts a fresh fight from the first phase.
	/// </summary>
	void OnDisable(){
		StopAllCoroutines ();
	}

	void OnEnable(){
		StartCoroutine (BossFightStart ());
		
	}
	void Musictime(){
		Camera.main.GetComponent<AudioSource>().clip = bossmusic;
		Camera.main.GetComponent<AudioSource>().Play();
	}

	/// <summary>
	/// Each phase is awaited, so they run strictly in order. SpawnMushroomJelly ends with
	/// cantakedmg false, and SleepMode does not change it, so the boss stays immune through the 7 s
	/// sleep until TakeDmgMode opens it.
	/// </summary>
	private IEnumerator BossFightStart(){
		
		yield return new WaitForSeconds(0.5f);
		Musictime ();

		while (true) 
		{
			yield return StartCoroutine (SpawnMushroomJelly());
			yield return StartCoroutine (SleepMode());
			yield return StartCoroutine (TakeDmgMode());

		}


	}
	
	private IEnumerator SleepMode(){
		
		anim.SetBool("Spawn", false);
		anim.SetBool("Immune", true);
		anim.SetBool("Attack", false);
		
		yield return new WaitForSeconds(7f);
		
	}
	/// <summary>
	/// cantakedmg stays true for this whole phase. Above 5 HP it fires five shots, at 0, 2.5, 5,
	/// 7.5 and 10 s, and ends at 12.5 s. At 5 HP or less, three extra shots follow 1.5 s pauses,
	/// giving eight shots over 17 s. HP is checked at each branch, so damage taken mid-phase can
	/// switch to the denser pattern partway.
	/// </summary>
	private IEnumerator TakeDmgMode(){
		
		anim.SetBool("Spawn", false);
		anim.SetBool("Immune", false);
		anim.SetBool("Attack", true);
		
		cantakedmg = true;
		
		Instantiate (MainAmmo, AmmoSpawnPoint.transform.position, transform.rotation);

		if (EnemyHP <= 5){
			
			yield return new WaitForSeconds(1.5f);
			Instantiate (MainAmmo, AmmoSpawnPoint.transform.position, transform.rotation);
		}

		yield return new WaitForSeconds(2.5f);

		Instantiate (MainAmmo, AmmoSpawnPoint.transform.position, transform.rotation);

		yield return new WaitForSeconds(2.5f);
		
		Instantiate (MainAmmo, AmmoSpawnPoint.transform.position, transform.rotation);
		
		if (EnemyHP <= 5){
			
			yield return new WaitForSeconds(1.5f);
			Instantiate (MainAmmo, AmmoSpawnPoint.transform.position, transform.rotation);
		}

		yield return new WaitForSeconds(2.5f);


		Instantiate (MainAmmo, AmmoSpawnPoint.transform.position, transform.rotation);

		yield return new WaitForSeconds(2.5f);


		Instantiate (MainAmmo, AmmoSpawnPoint.transform.position, transform.rotation);

		
		if (EnemyHP <= 5){
			
			yield return new WaitForSeconds(1.5f);
			Instantiate (MainAmmo, AmmoSpawnPoint.transform.position, transform.rotation);
		}

		yield return new WaitForSeconds(2.5f);
		
	}
	/// <summary>
	/// Runs five windows. Each one opens damage and the Spawn flag, spawns after 0.6 s, closes to
	/// Immune after another 0.6 s, then rests 2.5 s, for 18.5 s in all. Jellies appear at P1, P2
	/// and P3, then three at P4, then one more at P4, or three at 5 HP or less, for a total of
	/// seven or nine.
	/// </summary>
	private IEnumerator SpawnMushroomJelly(){



		cantakedmg = true;

		anim.SetBool("Attack", false);
		anim.SetBool("Immune", false);
		anim.SetBool("Spawn", true);

		yield return new WaitForSeconds(0.6f);
		MushroomJelly.transform.rotation = transform.rotation;
		Instantiate (MushroomJelly, EndPoint1.transform.position, transform.rotation);

		yield return new WaitForSeconds(0.6f);
		cantakedmg = false;
		anim.SetBool("Spawn", false);
		anim.SetBool("Immune", true);
		
		
		yield return new WaitForSeconds(2.5f);
		
		cantakedmg = true;
		anim.SetBool("Immune", false);
		anim.SetBool("Spawn", true);

		yield return new WaitForSeconds(0.6f);
		MushroomJelly.transform.rotation = transform.rotation;
		Instantiate (MushroomJelly, EndPoint2.transform.position, transform.rotation);

		yield return new WaitForSeconds(0.6f);
		cantakedmg = false;
		anim.SetBool("Spawn", false);
		anim.SetBool("Immune", true);

		yield return new WaitForSeconds(2.5f);

		cantakedmg = true;
		anim.SetBool("Immune", false);
		anim.SetBool("Spawn", true);

		yield return new WaitForSeconds(0.6f);
		MushroomJelly.transform.rotation = transform.rotation;
		Instantiate (MushroomJelly, EndPoint3.transform.position, transform.rotation);

		yield return new WaitForSeconds(0.6f);
		cantakedmg = false;
		anim.SetBool("Spawn", false);
		anim.SetBool("Immune", true);
		
		yield return new WaitForSeconds(2.5f);
		
		cantakedmg = true;
		anim.SetBool("Immune", false);
		anim.SetBool("Spawn", true);
		
		yield return new WaitForSeconds(0.6f);
		MushroomJelly.transform.rotation = transform.rotation;
		Instantiate (MushroomJelly, EndPoint4.transform.position, transform.rotation);
		
		MushroomJelly.transform.rotation = transform.rotation;
		Instantiate (MushroomJelly, EndPoint4.transform.position, transform.rotation);
		
		MushroomJelly.transform.rotation = transform.rotation;
		Instantiate (MushroomJelly, EndPoint4.transform.position, transform.rotation);

		yield return new WaitForSeconds(0.6f);
		cantakedmg = false;
		anim.SetBool("Spawn", false);
		anim.SetBool("Immune", true);
		
		
		yield return new WaitForSeconds(2.5f);
		
		cantakedmg = true;
		anim.SetBool("Immune", false);
		anim.SetBool("Spawn", true);

		yield return new WaitForSeconds(0.6f);
		MushroomJelly.transform.rotation = transform.rotation;
		Instantiate (MushroomJelly, EndPoint4.transform.position, transform.rotation);

		if (EnemyHP <= 5){
			
			MushroomJelly.transform.rotation = transform.rotation;
			Instantiate (MushroomJelly, EndPoint4.transform.position, transform.rotation);
			
			MushroomJelly.transform.rotation = transform.rotation;
			Instantiate (MushroomJelly, EndPoint4.transform.position, transform.rotation);

		}
		yield return new WaitForSeconds(0.6f);
		cantakedmg = false;
		anim.SetBool("Spawn", false);
		anim.SetBool("Immune", true);
		
		
		yield return new WaitForSeconds(2.5f);
		
	}

	/// <summary>
	/// Contact hurts the player on entry, and OnTriggerStay repeats it every physics step while
	/// they overlap; the boss itself is not destroyed. Shield shots deal double damage.
	/// </summary>
	void OnTriggerEnter(Collider other)
	{

		if (other.tag == "Player") 
		{ 
			// This local hb hides the field of the same name, so DoDie still credits score to the
			// HitBox found in Start.
			HitBox hb = other.gameObject.GetComponent<HitBox>(); 
			if (hb != null) { 
				hb.Damage(EnemyDmg); 
			}
		}
		if (other.tag == "BasicShot" && cantakedmg) 
		{ 
			DmgTaker(1);
		}
		if (other.tag == "ShieldShot" && cantakedmg) 
		{ 
			DmgTaker(2);
		}

	}


	void OnTriggerStay(Collider other)
	{
		
		if (other.tag == "Player") 
		{ 
			HitBox hb = other.gameObject.GetComponent<HitBox>(); 
			if (hb != null) { 
				hb.Damage(EnemyDmg); 
			}
		}
	}
		

//IMPLEMENTATIONS OF THE IENEMY INTERFACE...
	public void DmgTaker(int dmg)
	{
		// Each call plays the hit sound and starts its own ColorStarter, so rapid hits run
		// overlapping fades that all write BossSprite.color.
		GetComponent<AudioSource> ().PlayOneShot (dmgsound);
		StartCoroutine(ColorStarter());

		EnemyHP -= dmg;
		if (EnemyHP <= 0) {
			StartCoroutine (DoDie ());
		}
	}
	
	public void Kill ()
	{
		StartCoroutine(DoDie());
	}
	
	/// <summary>
	/// Everything before the first yield runs inside the call that started it. Disabling the
	/// colliders stops further trigger callbacks, so later shots cannot reach DmgTaker again.
	/// </summary>
	private IEnumerator DoDie()
	{
		
		if (hb) 
		{
			hb.ScoreAdd(ScoreWorth);
		}
		
		foreach(Collider C in GetComponents<Collider>())
			C.enabled = false;
		
		if(Social.localUser.authenticated)
		{ 
			GooglePlayGames.PlayGamesPlatform.Instance.Events.IncrementEvent ("YOUR_EVENT_ID", 1); 
		}
		
		// The int range excludes DropChance, so with 5 the five-drop branch is taken one time in
		// four; otherwise there are three drops.
		spawnchance = Random.Range (1, (int)DropChance);
		if(spawnchance == 1){ 
			Instantiate (ItemDrop, transform.position + new Vector3(Random.Range (-0.15f, 0.15f),Random.Range (0f, 0.1f),0), transform.rotation);
			Instantiate (ItemDrop, transform.position + new Vector3(Random.Range (-0.15f, 0.15f),Random.Range (0f, 0.1f),0), transform.rotation);
			Instantiate (ItemDrop, transform.position + new Vector3(Random.Range (-0.15f, 0.15f),Random.Range (0f, 0.1f),0), transform.rotation);
			Instantiate (ItemDrop, transform.position + new Vector3(Random.Range (-0.15f, 0.15f),Random.Range (0f, 0.1f),0), transform.rotation);
			Instantiate (ItemDrop, transform.position + new Vector3(Random.Range (-0.15f, 0.15f),Random.Range (0f, 0.1f),0), transform.rotation);
			Instantiate (DeathType, transform.position, transform.rotation);
		}
		else{
			Instantiate (ItemDrop, transform.position + new Vector3(Random.Range (-0.15f, 0.15f),Random.Range (0f, 0.1f),0), transform.rotation);
			Instantiate (ItemDrop, transform.position + new Vector3(Random.Range (-0.15f, 0.15f),Random.Range (0f, 0.1f),0), transform.rotation);
			Instantiate (ItemDrop, transform.position + new Vector3(Random.Range (-0.15f, 0.15f),Random.Range (0f, 0.1f),0), transform.rotation);
			Instantiate (DeathType, transform.position, transform.rotation);
		}
		
		// After 0.03 s, SuperDeath runs as a separate coroutine on this boss, so OnDisable would
		// still stop it.
		yield return new WaitForSeconds (0.03f);
		StartCoroutine (SuperDeath ());

	}
	
	/// <summary>
	/// Acts only when the stomping HitBox's simplehealth object carries a
	/// RaycastCharacterController. The collider passed as me is disabled and the boss dies. The
	/// player's vertical velocity is then set to bounceVol while its horizontal velocity is kept.
	/// </summary>
	public void KillFromAbove(HitBox other, Collider me)
	{	
		if (!hasHitPlayer && other != null && other.simplehealth != null) 
		{ 
			RaycastCharacterController rcc = other.simplehealth.GetComponent<RaycastCharacterController>(); 
			if (rcc != null) 
			{ 
				me.GetComponent<Collider>().enabled = false; 
				Kill(); 
				rcc.Velocity = new Vector2 (rcc.Velocity.x, bounceVol);
			}
		}
	}
	/// <summary>
	/// The force argument is unused; any call kills the boss unless hasHitPlayer is set.
	/// </summary>
	public void KillFromBelow(float force)
	{	
		if (!hasHitPlayer)  
		{ 
			Kill ();
		}
	}

	/// <summary>
	/// Runs the two fades back to back, out to DmgTakenColor and then back to RegColor.
	/// </summary>
	private IEnumerator ColorStarter(){
		
		yield return StartCoroutine(FadeToDmgTakenColor());
		yield return StartCoroutine(FadeToRegColor());
	}
	
	private IEnumerator FadeToRegColor(){
		
		float i = 0.0f;
		// The rate works out to 16 per second, so each fade takes about 1/16 s, roughly four
		// frames at 60 fps. Color.Lerp clamps i, so the final step lands exactly on the target
		// colour.
		float rate = (1.0f / 0.25f) * 4f;
		
		while(i < 1.0f)
		{
			i += Time.deltaTime * rate;
			BossSprite.color = Color.Lerp(DmgTakenColor, RegColor, i);
			yield return 0;
		}
		
	}

	/// <summary>
	/// Mirrors FadeToRegColor in the opposite direction, with the same 16-per-second rate.
	/// </summary>
	private IEnumerator FadeToDmgTakenColor(){
		
		float i = 0.0f;
		float rate = (1.0f / 0.25f) * 4f;
		
		while(i < 1.0f)
		{
			i += Time.deltaTime * rate;
			BossSprite.color = Color.Lerp(RegColor, DmgTakenColor, i);
			yield return 0;
		}
		
	}

	/// <summary>
	/// Over 1.2 s of waits, it plays the death sound five times and spawns twelve DeathType effects
	/// within 0.3 units of the boss, then destroys it. DoDie has already placed one more DeathType
	/// at the centre.
	/// </summary>
	private IEnumerator SuperDeath(){

		GetComponent<AudioSource> ().PlayOneShot (deathsound);

		Instantiate (DeathType, transform.position + new Vector3(Random.Range (-0.3f, 0.3f),Random.Range (-0.3f, 0.3f),0), transform.rotation);
		Instantiate (DeathType, transform.position + new Vector3(Random.Range (-0.3f, 0.3f),Random.Range (-0.3f, 0.3f),0), transform.rotation);

		yield return new WaitForSeconds (0.1f);
		GetComponent<AudioSource> ().PlayOneShot (deathsound);

		Instantiate (DeathType, transform.position + new Vector3(Random.Range (-0.3f, 0.3f),Random.Range (-0.3f, 0.3f),0), transform.rotation);

		yield return new WaitForSeconds (0.2f);
		
		Instantiate (DeathType, transform.position + new Vector3(Random.Range (-0.3f, 0.3f),Random.Range (-0.3f, 0.3f),0), transform.rotation);
		Instantiate (DeathType, transform.position + new Vector3(Random.Range (-0.3f, 0.3f),Random.Range (-0.3f, 0.3f),0), transform.rotation);

		yield return new WaitForSeconds (0.1f);

		Instantiate (DeathType, transform.position + new Vector3(Random.Range (-0.3f, 0.3f),Random.Range (-0.3f, 0.3f),0), transform.rotation);

		yield return new WaitForSeconds (0.2f);
		GetComponent<AudioSource> ().PlayOneShot (deathsound);

		Instantiate (DeathType, transform.position + new Vector3(Random.Range (-0.3f, 0.3f),Random.Range (-0.3f, 0.3f),0), transform.rotation);
		Instantiate (DeathType, transform.position + new Vector3(Random.Range (-0.3f, 0.3f),Random.Range (-0.3f, 0.3f),0), transform.rotation);
		
		yield return new WaitForSeconds (0.1f);
		
		Instantiate (DeathType, transform.position + new Vector3(Random.Range (-0.3f, 0.3f),Random.Range (-0.3f, 0.3f),0), transform.rotation);

		yield return new WaitForSeconds (0.2f);
		GetComponent<AudioSource> ().PlayOneShot (deathsound);

		Instantiate (DeathType, transform.position + new Vector3(Random.Range (-0.3f, 0.3f),Random.Range (-0.3f, 0.3f),0), transform.rotation);
		Instantiate (DeathType, transform.position + new Vector3(Random.Range (-0.3f, 0.3f),Random.Range (-0.3f, 0.3f),0), transform.rotation);
		
		yield return new WaitForSeconds (0.1f);
		GetComponent<AudioSource> ().PlayOneShot (deathsound);

		Instantiate (DeathType, transform.position + new Vector3(Random.Range (-0.3f, 0.3f),Random.Range (-0.3f, 0.3f),0), transform.rotation);

		yield return new WaitForSeconds (0.2f);

		Destroy(this.gameObject);

	}
}
