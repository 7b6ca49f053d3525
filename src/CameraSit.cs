using UnityEngine;

public class CameraSit : MonoBehaviour {

	/// <summary>
	/// Static, so the camera settings from the menu and the console reach every camera.
	/// </summary>
	public static bool ImageEffects_ = true;
	public static float Far;
	public static bool occlusion_on_off;
	public static bool Graph_on_off;

}
