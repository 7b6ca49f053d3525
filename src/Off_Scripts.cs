using UnityEngine;

public class Off_Scripts : MonoBehaviour {

	/// <summary>
	/// Static, so the GUI setting from the menu is shared by all scenes: 1 on, 0 off.
	/// </summary>
	public static int On_Off;

}
