/*
 * Kills the player through the gameplay controller when any collider not tagged Tube enters its
 * trigger.
 */
using UnityEngine;

public class Spikes : MonoBehaviour
{
    void OnTriggerEnter(Collider other)
    {
        if (other.tag != "Tube")
        {
            Singletone<GamePlayController>.Instance.Die(true);
        }
    }
}
