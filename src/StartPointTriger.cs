/*
 * Starts the race through the game-play controller when the player reaches this point.
 */
using UnityEngine;

public class StartPointTriger : BasePointTriger 
{
    protected override void PointTrigered()
    {
       Singletone<GamePlayController>.Instance.StartRace();
    }
}
