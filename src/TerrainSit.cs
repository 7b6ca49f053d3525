using UnityEngine;

public class TerrainSit : MonoBehaviour {

	/// <summary>
	/// Static, so the grass setting from the menu is shared by all terrains: 1 on, 0 off.
	/// </summary>
	public static int Grass;

}
