/*
 * When a Player-tagged collider enters the trigger, this spawns a copy of Ai at Spawn's local
 * position and rotation.
 */
using UnityEngine;

public class TriggerSpawn : MonoBehaviour {

    public Transform Ai;
    public Transform Spawn;

    void OnTriggerEnter(Collider hit)
    {
        if (hit.tag == "Player")
        {
            
            Instantiate(Ai, Spawn.localPosition, Spawn.localRotation);
        }
    }
}
