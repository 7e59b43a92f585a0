using UnityEngine;
using UnityEngine.UI;

public class SimpleHealth : MonoBehaviour {

	public int Health = 5;
	public int maxHealth = 5;

	// Spent by shots, dash and shield; energySlider shows it and is set wherever energy changes.
	public int energy = 10;
	public int maxEnergy = 10;
	public Slider energySlider;

}
