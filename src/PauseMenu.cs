/*
 * Toggles one list of main buttons for pausing; its buy methods are empty, so calling them has no
 * effect.
 */
using UnityEngine;

public class PauseMenu : MonoBehaviour {

	public GameObject ListMainButtons;



	public void DisablePauseButtons()
	{
		ListMainButtons.SetActive (false);
	}
	
	
	public void EnablePauseButtons(){
		
		
		ListMainButtons.SetActive (true);
		
	}
	
	
	
	
	
	
	
	
	public void EnableBuyButtons(){
		
	}
	
	public void DisableBuyButtons(){
		
	}

}
