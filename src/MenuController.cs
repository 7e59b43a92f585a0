/*
 * Shows and hides groups of menu buttons by activating or deactivating GameObjects assigned in the
 * inspector, through public Enable and Disable pairs called by UI events or other scripts. Some
 * methods act on more than one group: enabling the pause list hides the on-screen controller, and
 * disabling the confirm list also hides the free jump, climb and respawn lists. Social buttons are
 * shown only while the Social local user is authenticated, checked each time a method runs. The
 * ShowOnScreen key saved in Awake decides whether EnableControllerButtons shows anything.
 */
using UnityEngine;
using UnityEngine.UI;
using ES2Types;
using UnityEngine.Advertisements;

public class MenuController : MonoBehaviour {

	public GameObject ListMainButtons;
	public GameObject ListShopButtons;
	public GameObject ListConfirmButtons;
	public GameObject ListLevelExitButtons;
	public GameObject ListControllerButtons;

	public GameObject ListSocialButtons;

	public GameObject ListFreeRespawnButtons;
	public GameObject ListRespawningButtons;
	public GameObject ListFreeJumpButtons;
	public GameObject ListFreeClimbButtons;

	public GameObject IAPitem1;
	public GameObject IAPitem2;
	public GameObject IAPitem3;

	public GameObject PauseButton;

	/// <summary>
	/// The game's start, on the main camera of every level: Play Games, the store, and the
	/// first-run defaults of the keys that are loaded without an Exists check.
	/// </summary>
	void Awake(){

		GooglePlayGames.PlayGamesPlatform.Activate ();

		// Initialized stays true across scenes, so Awake in a later level skips a second
		// initialization.
		if (!Soomla.Store.SoomlaStore.Initialized)
		{
			Soomla.Store.SoomlaStore.Initialize (new SollazoStore ());
		}

		// A default of true means EnableControllerButtons shows the on-screen controls on a first
		// run.
		if (!ES2.Exists ("ntmcdata.amz?tag=ShowOnScreen"))
		{
			ES2.Save (true, "ntmcdata.amz?tag=ShowOnScreen");
		}

		// Stored as the int 0 only when the key is absent, so an existing total is left untouched.
		if (!ES2.Exists ("ntmcdata.amz?tag=DE_W1_Total"))
		{
			ES2.Save (0, "ntmcdata.amz?tag=DE_W1_Total");
		}
	}









	public void DisablePauseButtons()
	{
		ListSocialButtons.SetActive (false);
		ListMainButtons.SetActive (false);
	}


	public void EnablePauseButtons(){

		// When signed out, a scene with no social list assigned is tolerated by the null check;
		// when signed in, the list is used directly.
		if (Social.Active.localUser.authenticated)
		{
			ListSocialButtons.SetActive(true);
		}
		else if (ListSocialButtons!=null)
		{
			ListSocialButtons.SetActive(false);
		}
		
		ListMainButtons.SetActive (true);
		// Opening the pause list hides the on-screen controls and pause button, so the two are not
		// shown together.
		DisableControllerButtons ();

	}

	public void EnableBuyButtons(){

		ListShopButtons.SetActive(true);

	}

	public void DisableBuyButtons(){
		
		
		ListShopButtons.SetActive(false);
				
			
	}



	public void EnableFreeJumpButtons(){
		
		ListFreeJumpButtons.SetActive(true);


	}
	
	public void DisableFreeJumpButtons(){
		
		
		ListFreeJumpButtons.SetActive(false);

		
		
	}



	public void EnableFreeRespawnButtons(){
		
		ListFreeRespawnButtons.SetActive(true);

		
		
	}
	
	public void DisableFreeRespawnButtons(){
		
		
		ListFreeRespawnButtons.SetActive(false);
		

		
		
	}


	
	public void EnableRespawningButtons(){
		
		ListRespawningButtons.SetActive(true);
		
		
		
	}
	
	public void DisableRespawningButtons(){
		
		
		ListRespawningButtons.SetActive(false);
		
		
		
		
	}



	
	public void EnableFreeClimbButtons(){
		
		ListFreeClimbButtons.SetActive(true);
		
		
		
	}
	
	public void DisableFreeClimbButtons(){
		
		
		ListFreeClimbButtons.SetActive(false);
		
		
		
		
	}


	public void EnableConfirmButtons(){
		
				
		ListConfirmButtons.SetActive(true);
		
				
	}

	public void DisableConfirmButtons(){
		
				
		ListConfirmButtons.SetActive(false);

		// Closing the confirm dialog also closes whichever free offer list was open behind it.
		DisableFreeJumpButtons ();
		DisableFreeClimbButtons ();
		DisableFreeRespawnButtons ();
		
		
		
	}

	//LevelEXitButtons

	//social buttons
	
	public void EnableLevelExitButtons(){
		if (Social.Active.localUser.authenticated)
		{
			ListSocialButtons.SetActive(true);
		}
		else{
			
			ListSocialButtons.SetActive(false);
		}


		ListLevelExitButtons.SetActive(true);
	}

	/// <summary>
	/// Hides the social list as well, since EnableLevelExitButtons may have shown it.
	/// </summary>
	public void DisableLevelExitButtons(){

		ListSocialButtons.SetActive(false);
		ListLevelExitButtons.SetActive(false);
	}





	//ControllerButtons
	public void EnableControllerButtons(){

		// Loaded with no Exists check, relying on the default Awake saved; when false, nothing is
		// shown and nothing is hidden.
		if(ES2.Load<bool>("ntmcdata.amz?tag=ShowOnScreen")) 
		{ 
			
			ListControllerButtons.SetActive(true);
			PauseButton.SetActive(true);
			
		}
		
		
	}

	public void DisableControllerButtons(){

		// The null check lets scenes without a controller list get through this call, which
		// EnablePauseButtons makes every time.
		if (ListControllerButtons!=null){
			
			ListControllerButtons.SetActive(false);
			PauseButton.SetActive(false);
			
		}			
		
	}



	/// <summary>
	/// Pairs with GPGSDONE, which shows the social list again only if the user is authenticated by
	/// then.
	/// </summary>
	public void GPGSBUSY(){

		ListSocialButtons.SetActive(false);

	}

	public void GPGSDONE(){

		
		if (Social.Active.localUser.authenticated)
		{
			ListSocialButtons.SetActive(true);
		}
		else{
			
			ListSocialButtons.SetActive(false);
		}


	}



}
