/*
 * Spins the object locally by Axis degrees per second each frame.
 */
using UnityEngine;

public class Rotation : MonoBehaviour
{

    public Vector3 Axis = Vector3.up;

    void Start()
	{
	
	}
	
	void Update() {

        transform.Rotate(Axis * Time.deltaTime);
		
	}
}
