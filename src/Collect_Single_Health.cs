/*
 * Tags this pickup and every child transform AtomRed or AtomBlue at start, and tints the sprite
 * only for red.
 */
using UnityEngine;

using Soomla;
using Soomla.Store;

public class Collect_Single_Health : MonoBehaviour {

	public Color overlayRedAtom;
	public SpriteRenderer spriteAtom;


	void Start ()
	{
		// Integer Range excludes its upper bound, so values run from 0 to 4 and red comes up one
		// time in five.
		int randomInt = UnityEngine.Random.Range(0,5);
		if(randomInt == 3)
		{
			Transform[] children = this.gameObject.GetComponentsInChildren<Transform>();
			foreach (Transform child in children)
			{
				child.gameObject.tag = "AtomRed";
			}
			this.gameObject.tag = "AtomRed";
			spriteAtom.color = overlayRedAtom;
		}
		else
		{
			Transform[] children = this.gameObject.GetComponentsInChildren<Transform>();
			foreach (Transform child in children)
			{
				child.gameObject.tag = "AtomBlue";
			}
			this.gameObject.tag = "AtomBlue";
		}
	}

}
