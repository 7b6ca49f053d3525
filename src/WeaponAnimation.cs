using UnityEngine;

public class WeaponAnimation : MonoBehaviour {

	/// <summary>
	/// Name of the reload animation clip.
	/// </summary>
	public string Reload;

}
