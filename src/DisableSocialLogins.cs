using UnityEngine;
using UnityEngine.UI;

using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;

public class DisableSocialLogins : MonoBehaviour {

	public GameObject SButtons;
	public GameObject Login1;
	public GameObject Login2;
	public GameObject Login3;
	private Renderer[] childrenlist;


	void Awake()
	{
	}
	
	void Start ()
	{
		// Passing true also caches renderers that are inactive now, so the list stays fixed after
		// Start.
		childrenlist = this.gameObject.GetComponentsInChildren<Renderer>(true);
		// Sign-in state is polled once a second, starting one second after Start, instead of
		// relying on a sign-in callback.
		this.InvokeRepeating("Checker", 1f, 1f);
	}
	
	public void Checker () {

		if(Social.Active.localUser.authenticated == true)
		{
			SButtons.SetActive(true);
			// Button and Image are expected on this same object. Hiding them while signed in
			// removes the login panel itself, and its child renderers are hidden with it.
			this.GetComponent<Button>().enabled = false;
			this.GetComponent<Image>().enabled = false;

			foreach(Renderer child in childrenlist)
			{
				if(child.gameObject.activeInHierarchy)
				{
					child.gameObject.SetActive(false);
				}
			}
			Login1.SetActive(false);
			Login2.SetActive(false);
			Login3.SetActive(false);
		}
		else
		{
			// Signed out shows the panel's child renderers again.
			foreach(Renderer child in childrenlist)
			{
				if(!child.gameObject.activeInHierarchy)
				{
					child.gameObject.SetActive(true);
				}
			}
			// Signed out is the reverse state: the SButtons group is hidden and all three login
			// objects are shown.
			SButtons.SetActive(false);
			this.GetComponent<Button>().enabled = true;
			this.GetComponent<Image>().enabled = true;
			Login1.SetActive(true);
			Login2.SetActive(true);
			Login3.SetActive(true);
		}
	
	}
}
