using UnityEngine;

/// <summary>
/// Marks the object that holds a level's end buttons; EndRewards looks it up there.
/// </summary>
public class MasterButtonController : MonoBehaviour {

}
