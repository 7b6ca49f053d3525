/*
 * Destroys every riffle and pistol except those at GAME.riffle and GAME.pistol, which are nulled
 * first. It then unloads unused assets and disables itself.
 */
using UnityEngine;

public class DeleteWeap : MonoBehaviour 
{
	public GameObject[] riffles;
	public GameObject[] pistols;	
	// Use this for initialization
	void Start () 
	{
		riffles[GAME.riffle] = null;
		foreach (GameObject stvol1 in riffles)
		{
			Destroy(stvol1);
		}		
		pistols[GAME.pistol] = null ;
		foreach (GameObject stvol2 in pistols)
		{
			Destroy(stvol2);
		}
		Resources.UnloadUnusedAssets();
		this.enabled = false;
	}

}
