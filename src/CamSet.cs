using UnityEngine;

public class CamSet : MonoBehaviour {

	public float minY;
	public float minX;
	public float maxX;
	public float maxY;

	public bool OverRideCamCenter;
	public float CamCenter;


	//SPawner controls
	public bool EnemySpawner;
	public float EnemySpawnerRate;


	//cam colors
	public Color Lvl1_2Color;
	public Color LvlSunsetColor;

	public Sprite backg1;
	public Sprite backg2;
	public Color backg2tint = new Color(255f,255f,255f,255f);

	public AudioClip BackGround;


	/// <summary>
	/// Per-level setup on scene load: background, camera centre, bat spawners and music.
	/// </summary>
	void Start () {


		// Scenes 3 and 6 use a flat camera colour instead of the parallax layers, so the "Paralox"
		// object must exist there or Find returns null and this throws.
		if (Application.loadedLevel==3 || Application.loadedLevel==6)
		{
			Camera.main.backgroundColor = Lvl1_2Color;

			//disable paralox gameobject
			GameObject paralox = GameObject.Find("Paralox");
			paralox.SetActive(false);

		}
		else{

			//set the paralox background and tint
			GameObject background1 = GameObject.Find("Paralox/Bg 1");
			GameObject background2 = GameObject.Find("Paralox/Bg 2");

			background1.GetComponent<SpriteRenderer>().sprite = backg1;

			background2.GetComponent<SpriteRenderer>().color=backg2tint;
			background2.GetComponent<SpriteRenderer>().sprite = backg2;

			//offset just because i cant be bothered to adjust the order in layer between all of the levels...
			if (Application.loadedLevel==7)
			{
				// Scenes 7 and 9 lift the second background layer by a fixed local Y instead of
				// changing sort order.
				background2.transform.localPosition = new Vector3(background2.transform.localPosition.x,0.3f, background2.transform.localPosition.z);
			}

			if (Application.loadedLevel==9)
			{
				background2.transform.localPosition = new Vector3(background2.transform.localPosition.x,0.15f, background2.transform.localPosition.z);
			}


		}

		if (Application.loadedLevel==8)
		{
			Camera.main.backgroundColor = LvlSunsetColor;
			
		}

		if (OverRideCamCenter)
		{
			Camera.main.GetComponent<SmoothCamera2D>().testnum2= CamCenter;
		}

		//enemy Spawner
		if (EnemySpawner)
		{
			
			// Passing true also finds spawners on inactive children, so disabled spawners under
			// the camera get switched on too.
			var spawners = Camera.main.GetComponentsInChildren<SpawnerCaveBat>(true);
			
			foreach (SpawnerCaveBat spawner in spawners)
			{
				spawner.enabled=true;
				spawner.SpawnRate=EnemySpawnerRate;
				
			}
		}




		//this is so when the level loads it automatically plays music as the background music 
		//but fades when level is won while music scrcipt is attached to the coin sounds
		//problem is that muiscript is not always in the level unless a coin sound was used on all levels all the time...
		//this way the level can be like tutorial with no cointns in it for example but still have music at the same time!

		Camera.main.GetComponent<AudioSource>().clip = BackGround;
		Camera.main.GetComponent<AudioSource>().Play();
	}






	
	void Update () {



	}




















}
