/*
 * A projectile that eases each frame toward one of three target transforms, chosen at random, and
 * destroys itself in one of three ways: its decay timer runs out, it touches the player's HitBox,
 * or player shots bring its hit points to zero. The IEnemy methods let other code damage or kill
 * it like an enemy.
 */
using UnityEngine;
using System.Collections;

public class Ammo3D : MonoBehaviour, IEnemy
{

	public Transform AmmoEnd;
	public Transform AmmoEnd2;
	public Transform AmmoEnd3;
	public GameObject ItemDrop;
	public GameObject DeathType;
	public int EnemyDmg;
	public GameObject Owner;
	public int tranInt;
	public float decayTimer = 3.0f;
	public float dampTime = 0.5f;
	private Vector3 velocity = Vector3.zero;
	public int EnemyHP = 1;
	public int chance = 1;

	/// <summary>
	/// The integer Random.Range excludes its upper bound, so chance becomes 1, 2 or 3, replacing
	/// any inspector value, and selects AmmoEnd, AmmoEnd2 or AmmoEnd3.
	/// </summary>
	private void Awake(){
		chance = Random.Range (1, 4);
	}

	private IEnumerator Start ()
	{
		while (true) { 
			yield return StartCoroutine (ShotMover());
		}
	
	}
	
	private IEnumerator Waitfortime(float sec)
	{

		yield return new WaitForSeconds (sec);
		Destroy (gameObject);
	}
	
	/// <summary>
	/// Moves the shot for one frame; Start reruns it forever. If the chosen end transform is null
	/// the shot stays put but still decays. The timer drops 10 per second, so the default 3.0 lasts
	/// about 0.3 s.
	/// </summary>
	private IEnumerator ShotMover(){

		if (chance == 1 && AmmoEnd != null){
			transform.position = Vector3.SmoothDamp(transform.position, AmmoEnd.position, ref velocity, dampTime);
			transform.position = new Vector3(Mathf.Clamp(transform.position.x, -1000f, 1000f), Mathf.Clamp(transform.position.y, -1000f, 1000f), transform.position.z);
		}
		if (chance == 2 && AmmoEnd2 != null){
			transform.position = Vector3.SmoothDamp(transform.position, AmmoEnd2.position, ref velocity, dampTime);
			transform.position = new Vector3(Mathf.Clamp(transform.position.x, -1000f, 1000f), Mathf.Clamp(transform.position.y, -1000f, 1000f), transform.position.z);
		}
		if (chance == 3 && AmmoEnd3 != null){
			transform.position = Vector3.SmoothDamp(transform.position, AmmoEnd3.position, ref velocity, dampTime);
			transform.position = new Vector3(Mathf.Clamp(transform.position.x, -1000f, 1000f), Mathf.Clamp(transform.position.y, -1000f, 1000f), transform.position.z);
		}

		if (decayTimer <= 0) { 
						Destroy (gameObject);
				} 

		decayTimer -= 10f * Time.deltaTime;
		
		yield return null;
		
	}
	
	/// <summary>
	/// Player contact consumes the shot only when the collider has a HitBox. Each basic or shield
	/// shot removes one point, so with the default EnemyHP of 1 the first hit destroys it.
	/// </summary>
	void OnTriggerEnter(Collider other)
	{
		if (other.tag == "Player") 
		{ 
			HitBox hb = other.gameObject.GetComponent<HitBox>(); 
			if (hb != null) { 
				hb.Damage(EnemyDmg); 
				Destroy (this.gameObject);
			}
		}
		if (other.tag == "BasicShot") 
		{ 
			DmgTaker(1);
		}if (other.tag == "ShieldShot") 
		{ 
			DmgTaker(1);
		}
	}

//IMPLEMENTATIONS OF THE IENEMY INTERFACE...
	public void DmgTaker(int dmg)
	{
		EnemyHP -= dmg;

		if (EnemyHP <= 0) {
			StartCoroutine(DoDie());
		}
	}
	
	public void Kill ()
	{
		StartCoroutine(DoDie());
	}
	
	
	private IEnumerator DoDie()
	{
		
		Destroy(this.gameObject);
		yield return null;	
	}

	
	public void KillFromAbove(HitBox other, Collider me)
	{
		
	}
	public void KillFromBelow(float force)
	{
		
	}
}
