/*
 * Shows the chosen rifle and pistol by indexing the sprite arrays with GAME.riffle and
 * GAME.pistol.
 */
using UnityEngine;
using UnityEngine.UI;

public class StartVibor : MonoBehaviour {
	public Image riffle;
	public Image pistol;
	public Sprite[] riffles;
	public Sprite[] pistols;

	void Start () {
		riffle.sprite = riffles[GAME.riffle];
		pistol.sprite=pistols[GAME.pistol];
	}

}
