/*
 * An empty component whose Start and Update hooks do nothing.
 */
using UnityEngine;

public class Cwich_weap : MonoBehaviour 
{	
	void Start () 
	{
	
	}
	

	void Update () 
	{
		
	}
}
