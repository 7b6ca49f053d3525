using UnityEngine;

public class Sensative : MonoBehaviour {

	/// <summary>
	/// Static, so the touch sensitivities set in the menu are read in the game.
	/// </summary>
	public static float x;
	public static float y;
	public static float aimSens;

}
