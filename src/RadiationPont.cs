/*
 * Holds one static radiation flag shared by all code, starting false.
 */
using UnityEngine;

public class RadiationPont : MonoBehaviour {

	public static bool radActive=false;

}
