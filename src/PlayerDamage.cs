using UnityEngine;

public class PlayerDamage : MonoBehaviour {

	/// <summary>
	/// Static, so the kill notice reads the player's kills in a row.
	/// </summary>
	public static int kills;

}
