/*
 * Any collision on this head calls Die(false) unless the race has already finished; subclasses
 * override the handler.
 */
using UnityEngine;

public class HeadController : MonoBehaviour 
{
	protected virtual void OnCollisionEnter (Collision collision) 
	{
        if (Singletone<GamePlayController>.Instance.IsRaceFinished)
            return;

        Singletone<GamePlayController>.Instance.Die(false);
    }
}
