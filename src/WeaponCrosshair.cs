/*
 * Declares an empty behaviour with nothing for the engine to call.
 */
using UnityEngine;

public class WeaponCrosshair : MonoBehaviour {

}
