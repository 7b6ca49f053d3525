/*
 * An empty behaviour, with no fields and no engine messages.
 */
using UnityEngine;

public class SniperScope : MonoBehaviour {

}
