using UnityEngine;


public class AtivateBut : MonoBehaviour {

	public GameObject but1;
	public GameObject but2;
	// Use this for initialization
	void Start () {
		but1.SetActive (true);
		but2.SetActive (true);
	}

}
