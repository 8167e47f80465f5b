/*
 * A checkpoint that, when triggered once, registers its own position with the gameplay controller
 * as a new checkpoint.
 */
using UnityEngine;

public class CheckPointTriger : BasePointTriger
{
	protected override void InitCollider()
	{
		base.InitCollider();
	}

	protected override void PointTrigered()
	{
		Singletone<GamePlayController>.Instance.RegisterNewCheckpoint(base.transform.position);
	}
}
