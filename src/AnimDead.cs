using UnityEngine;

public class AnimDead : MonoBehaviour
{
	//Animations
	public AnimationClip[] dead;
	// Use this for initialization
	void Start ()
	{
		// An empty dead array throws here, since index 0 is then read.
		animation.CrossFade (dead[Random.Range (0, dead.Length)].name, 0.2f);
	}
}
