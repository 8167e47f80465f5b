/*
 * Runs a turn-based duel. The static part lives across scene loads: the stake chosen in the pot
 * window (Pot), the match search with its 10 s time-out task, and the data of the current match
 * (InitMatchData). GamePlayController adds the component to a network race. There it gives the
 * competitor's replay to the ghost, records the local run into the match data when the race is
 * over and opens the multiplayer win screen, which FillUpWinScreen fills. FinishMatch sends the
 * turn (or ends the match once both have raced) and goes back to the garage; Quit gives the match
 * up. The multiplayer tutorial's duel has no match: its win screen is the fake one, and finishing
 * it ends the tutorial.
 */
using UnityEngine;

public class MultiplayerGameController : MonoBehaviour
{
	public static int Pot = 0;

	private static ST_TBM_MatchData _MatchData;
	private static MultiplayerPreloaderTimeoutTask _PreloaderTimeoutTask;

	private MultiplayerWinScreen _WinScreen;

	void Awake()
	{
		ST_GhostController.GhostInfoThoroughlyFull += HandleGhostInfoThoroughlyFull;
	}

	void OnDestroy()
	{
		ST_GhostController.GhostInfoThoroughlyFull -= HandleGhostInfoThoroughlyFull;
	}

	#region Static

	/// <summary>
	/// With no ids the matchmaker picks a random opponent. The result arrives through
	/// TBM.Matchmaker.MatchFoundEvent.
	/// </summary>
	public static void FindMatch(string[] playerIds)
	{
		TBM.Matchmaker.FindMatch(2, 2, playerIds);
	}

	public static void ShowPreloader()
	{
		HidePreloader();
		_PreloaderTimeoutTask = MultiplayerPreloaderTimeoutTask.Create();
	}

	public static void HidePreloader()
	{
		if (_PreloaderTimeoutTask != null)
		{
			_PreloaderTimeoutTask.Cancel();
			_PreloaderTimeoutTask = null;
		}
	}

	public static void PrelaoderTimeOut()
	{
		HidePreloader();
		Singletone<PopUpController>.Instance.ShowPopUp(PopUp.multiplayer_bad_connection, null);
	}

	public static ST_TBM_MatchData InitMatchData(UM_TBM_Match match)
	{
		_MatchData = new ST_TBM_MatchData(match);
		return _MatchData;
	}

	#endregion

	public UM_TBM_Match CurrentMatch
	{
		get
		{
			return _MatchData == null ? null : _MatchData.Match;
		}
	}

	public GhostReplayData CompetitorReplay
	{
		get
		{
			return _MatchData == null ? null : _MatchData.CompetitorReplay;
		}
	}

	public void FillUpWinScreen(MultiplayerWinScreen mws)
	{
		_WinScreen = mws;

		if (IsFakeMatch)
		{
			mws.SetFakeLeftParticipant();
			mws.SetFakeRightParticipant();
			mws.CheckFakeMatchState();
		}
		else
		{
			mws.SetLeftParticipant(_MatchData.Match.LocalParticipant, _MatchData.LocalPlayerTime);
			if (_MatchData.Match.Competitor != null)
			{
				mws.SetRightParticipant(_MatchData.Match.Competitor, _MatchData.CompetitorTime);
			}
			mws.CheckMatchState(_MatchData);
		}

		mws.SetReward(Pot);
		mws.CheckAdvertising();
		mws.CheckEfforts();
	}

	public void FinishMatch()
	{
		if (IsFakeMatch)
		{
			if (_WinScreen != null && _WinScreen.IsFakeWin)
			{
				Singletone<MoneyController>.Instance.AddMoney(Pot * 2, ST_MoneyRewardType.Multiplayer);
			}
			if (MultiplayerTutorialController.IsTutorInProgress())
			{
				MultiplayerTutorialController.GoNextStep();
			}
		}
		else
		{
			UM_TBM_Match match = _MatchData.Match;
			if (_MatchData.ParticipantsData.Count == 2)
			{
				UM_TBM_Outcome outcome = _MatchData.LocalPlayerTime < _MatchData.CompetitorTime ? UM_TBM_Outcome.Won : UM_TBM_Outcome.Lost;
				match.Finish(_MatchData.GetBytes(), outcome);
			}
			else
			{
				match.TakeTurn(_MatchData.GetBytes(), match.Competitor);
			}
			_MatchData = null;
		}

		LevelLoader.instance.LoadLevel(Scene.Garage);
	}

	public void Quit()
	{
		if (!IsFakeMatch)
		{
			_MatchData.Match.QuitInTurn(_MatchData.Match.Competitor);
			_MatchData = null;
		}

		LevelLoader.instance.LoadLevel(Scene.Garage);
	}

	/// <summary>
	/// The race is over: the local run goes into the match data, then the win screen opens.
	/// </summary>
	private void HandleGhostInfoThoroughlyFull(GhostReplayData replay)
	{
		if (!IsFakeMatch)
		{
			_MatchData.SetReplay(new MultiplayerReplayData(_MatchData.LocalParticipantId, Pot, replay));
		}

		Singletone<GameUIController>.Instance.FinishRace();
	}

	private bool IsFakeMatch
	{
		get
		{
			return MultiplayerTutorialController.IsTutorInProgress() || _MatchData == null;
		}
	}
}
