/*
 * The race clock of the current track. It runs while the race is started and not finished, in
 * game time (slow motion slows it too). Tricks take bonus time off it, a checkpoint saves it and a
 * restart from the checkpoint puts it back. Readouts: seconds, whole seconds, milliseconds and
 * ticks (100 ns, TimeSpan's unit, as the track's best time is stored), and the win screen's
 * "seconds:hundredths" text.
 */
using UnityEngine;
using System;

public class RaceTimer : MonoBehaviour
{
	private float _Time;
	private float _CheckpointTime;

	public static RaceTimer Instance
	{
		get
		{
			return Singletone<RaceTimer>.Instance;
		}
	}

	void Update()
	{
		if (!Singletone<GamePlayController>.HasInstance) return;

		GamePlayController gamePlay = Singletone<GamePlayController>.Instance;
		if (gamePlay.IsRaceStarted && !gamePlay.IsRaceFinished)
		{
			_Time += Time.deltaTime;
		}
	}

	public void AddBonusTime(float bonus)
	{
		_Time = Mathf.Max(0f, _Time - bonus);
	}

	public void SaveCheckpointTime()
	{
		_CheckpointTime = _Time;
	}

	public void BackToLastCheckpointTime(int penaltySeconds)
	{
		_Time = _CheckpointTime + penaltySeconds;
	}

	public float GetCurrentGlobalTime()
	{
		return _Time;
	}

	public long GetCurrentGlobalTimeInMilliSec()
	{
		return (long)(_Time * 1000f);
	}

	public int GetCurrnetTimeInSeconds()
	{
		return (int)_Time;
	}

	public long GetTimeInTicks()
	{
		return (long)(_Time * TimeSpan.TicksPerSecond);
	}

	public string GetCurrentTimeForAnailitics()
	{
		return string.Format("{0:f2}", _Time);
	}

	public string GetTimeFormatedForWinScreenWithouMinutes()
	{
		return GetTimeFormatedForWinScreenWithouMinutes(_Time);
	}

	public string GetTimeFormatedForWinScreenWithoutMinutes(float timeInTicks)
	{
		return GetTimeFormatedForWinScreenWithouMinutes(timeInTicks / TimeSpan.TicksPerSecond);
	}

	private string GetTimeFormatedForWinScreenWithouMinutes(float seconds)
	{
		int wholeSeconds = (int)seconds;
		int hundredths = (int)(seconds * 100f % 100);
		return string.Format("{0:d2}:{1:d2}", wholeSeconds, hundredths);
	}
}
