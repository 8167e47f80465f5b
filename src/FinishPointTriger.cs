using UnityEngine;

/// <summary>
/// Ends the race through the gameplay controller the first time the finish point fires.
/// </summary>
public class FinishPointTriger : BasePointTriger
{
	protected override void PointTrigered()
	{
		Singletone<GamePlayController>.Instance.FinishRace();
	}
}
