/*
 * Head collider for a rider who shares the bike with Boddy; a hit is ignored once this rider has
 * fallen or the race is over. With helmet protection the run ends at once. Without it this rider
 * falls, and the run ends only if Boddy is already down; otherwise a crash sound plays.
 */
using UnityEngine;

public class TandemHeadCollider : HeadController 
{
	public Rider CurrentRider;
    public Rider Boddy;
    public AudioClip creshSound;

    protected override void OnCollisionEnter (Collision collision)
	{
        if (CurrentRider.IsFalledDown)
        {
            return;
        }

        if (Singletone<GamePlayController>.Instance.IsRaceFinished)
            return;

        if (CurrentRider.IsHelmetProtected)
        {
            Singletone<GamePlayController>.Instance.Die(false);
        }
        else
        {
            CurrentRider.FallDown();

            if (Boddy.IsFalledDown)
            {
                Singletone<GamePlayController>.Instance.Die(false);
            }
            else
            {
                ESoundManager.PlaySound(creshSound);
            }
        }
    }

}
