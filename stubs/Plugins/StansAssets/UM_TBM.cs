// Stand-in for the Ultimate Mobile turn-based matches (iTBM_Matchmaker, match, participant): matches kept in memory, played against a local opponent.
using System;
using System.Collections.Generic;
using UnityEngine;

public interface iTBM_Matchmaker
{
	event Action MatchesListUpdated;
	event Action<UM_TBM_MatchResult> MatchFoundEvent;
	event Action<UM_TBM_MatchResult> MatchLoadedEvent;
	event Action<UM_TBM_MatchResult> InvitationAccepted;

	List<UM_TBM_Match> Matches { get; }
	List<UM_TBM_Invite> Invitations { get; }

	/// <summary>
	/// Starts a match with the given players (the first one is the opponent), or with a local
	/// opponent when there is none; raises MatchFoundEvent.
	/// </summary>
	void FindMatch(int minPlayers, int maxPlayers, string[] recipients);
	void LoadMatch(string matchId);
	void LoadMatchesInfo();
	void AcceptInvite(UM_TBM_Invite invite);
	void DeclineInvite(UM_TBM_Invite invite);
}

/// <summary>
/// The matchmaker of both platforms (GP_TBM_Controller, GK_TBM_Controller): every match has the
/// local player and one opponent, and is kept in memory while the process runs.
/// </summary>
public class TBM_LocalMatchmaker : iTBM_Matchmaker
{
	public const string LocalOpponentId = "local_opponent";
	public const string LocalOpponentName = "Opponent";

	private static int _LastMatchNumber;

	private readonly List<UM_TBM_Match> _Matches = new List<UM_TBM_Match>();
	private readonly List<UM_TBM_Invite> _Invitations = new List<UM_TBM_Invite>();

	public event Action MatchesListUpdated = delegate { };
	public event Action<UM_TBM_MatchResult> MatchFoundEvent = delegate { };
	public event Action<UM_TBM_MatchResult> MatchLoadedEvent = delegate { };
	public event Action<UM_TBM_MatchResult> InvitationAccepted = delegate { };

	public List<UM_TBM_Match> Matches
	{
		get { return _Matches; }
	}

	/// <summary>
	/// Invitations from other players: none, unless a test adds some.
	/// </summary>
	public List<UM_TBM_Invite> Invitations
	{
		get { return _Invitations; }
	}

	public void FindMatch(int minPlayers, int maxPlayers, string[] recipients)
	{
		UM_TBM_Participant opponent;
		if (recipients != null && recipients.Length > 0)
		{
			UM_Player player = UM_GameServiceManager.Instance.GetPlayer(recipients[0]);
			opponent = new UM_TBM_Participant(recipients[0], player != null ? player.Name : recipients[0]);
		}
		else
		{
			opponent = new UM_TBM_Participant(LocalOpponentId, LocalOpponentName);
		}
		MatchFoundEvent(new UM_TBM_MatchResult(CreateMatch(opponent)));
	}

	public void LoadMatch(string matchId)
	{
		MatchLoadedEvent(new UM_TBM_MatchResult(_Matches.Find(m => m.Id == matchId)));
	}

	public void LoadMatchesInfo()
	{
		MatchesListUpdated();
	}

	public void AcceptInvite(UM_TBM_Invite invite)
	{
		_Invitations.Remove(invite);
		UM_TBM_Participant inviter = invite.Inviter;
		InvitationAccepted(new UM_TBM_MatchResult(CreateMatch(new UM_TBM_Participant(inviter.Playerid, inviter.DisplayName))));
	}

	public void DeclineInvite(UM_TBM_Invite invite)
	{
		_Invitations.Remove(invite);
		MatchesListUpdated();
	}

	internal void Rematch(UM_TBM_Match match)
	{
		UM_TBM_Participant old = match.Competitor;
		UM_GameServiceManager.Instance.AnswerOnNextFrame(() => MatchFoundEvent(new UM_TBM_MatchResult(CreateMatch(new UM_TBM_Participant(old.Playerid, old.DisplayName)))));
	}

	internal void Remove(UM_TBM_Match match)
	{
		_Matches.Remove(match);
	}

	private UM_TBM_Match CreateMatch(UM_TBM_Participant opponent)
	{
		UM_Player local = UM_GameServiceManager.Instance.Player;
		_LastMatchNumber++;
		UM_TBM_Match match = new UM_TBM_Match(this, "match_" + _LastMatchNumber, new UM_TBM_Participant(local.PlayerId, local.Name), opponent);
		_Matches.Add(match);
		return match;
	}
}

public class UM_TBM_Match
{
	private readonly TBM_LocalMatchmaker _Matchmaker;
	private readonly string _Id;
	private readonly List<UM_TBM_Participant> _Participants = new List<UM_TBM_Participant>();
	private UM_TBM_Participant _CurrentParticipant;
	private UM_TBM_MatchStatus _Status = UM_TBM_MatchStatus.Active;
	private byte[] _Data = new byte[0];

	public UM_TBM_Match(TBM_LocalMatchmaker matchmaker, string id, UM_TBM_Participant local, UM_TBM_Participant competitor)
	{
		_Matchmaker = matchmaker;
		_Id = id;
		_Participants.Add(local);
		_Participants.Add(competitor);
		// The player who starts the match takes the first turn.
		_CurrentParticipant = local;
	}

	public string Id
	{
		get { return _Id; }
	}

	public UM_TBM_MatchStatus Status
	{
		get { return _Status; }
	}

	/// <summary>
	/// The data of the last turn; empty before the first one.
	/// </summary>
	public byte[] Data
	{
		get { return _Data; }
	}

	public List<UM_TBM_Participant> Participants
	{
		get { return _Participants; }
	}

	public UM_TBM_Participant LocalParticipant
	{
		get { return _Participants[0]; }
	}

	public UM_TBM_Participant Competitor
	{
		get { return _Participants[1]; }
	}

	public UM_TBM_Participant CurrentParticipant
	{
		get { return _CurrentParticipant; }
	}

	public bool IsLocalPlayerTurn
	{
		get { return _Status == UM_TBM_MatchStatus.Active && _CurrentParticipant == LocalParticipant; }
	}

	/// <summary>
	/// Stores the turn's data and hands the turn to the next participant (the other one when null).
	/// A test plays the local opponent by handing the turn back to LocalParticipant.
	/// </summary>
	public void TakeTurn(byte[] data, UM_TBM_Participant nextParticipant)
	{
		_Data = data ?? new byte[0];
		if (nextParticipant == null)
		{
			nextParticipant = _CurrentParticipant == LocalParticipant ? Competitor : LocalParticipant;
		}
		_CurrentParticipant = nextParticipant;
	}

	/// <summary>
	/// Ends the match with the last data; the local participant gets the outcome and the competitor its opposite.
	/// </summary>
	public void Finish(byte[] data, UM_TBM_Outcome localOutcome)
	{
		_Data = data ?? new byte[0];
		LocalParticipant.SetResult(UM_TBM_ParticipantStatus.Done, localOutcome);
		Competitor.SetResult(UM_TBM_ParticipantStatus.Done, Opposite(localOutcome));
		_CurrentParticipant = null;
		_Status = UM_TBM_MatchStatus.Ended;
	}

	public void QuitInTurn(UM_TBM_Participant nextParticipant)
	{
		Quit();
	}

	public void QuitOutOfTurn()
	{
		Quit();
	}

	public void Rematch()
	{
		_Matchmaker.Rematch(this);
	}

	public void Remove()
	{
		_Matchmaker.Remove(this);
	}

	private void Quit()
	{
		LocalParticipant.SetResult(UM_TBM_ParticipantStatus.Done, UM_TBM_Outcome.Disconnected);
		Competitor.SetResult(UM_TBM_ParticipantStatus.Done, UM_TBM_Outcome.Won);
		_CurrentParticipant = null;
		_Status = UM_TBM_MatchStatus.Ended;
	}

	private static UM_TBM_Outcome Opposite(UM_TBM_Outcome outcome)
	{
		switch (outcome)
		{
			case UM_TBM_Outcome.Won:
				return UM_TBM_Outcome.Lost;
			case UM_TBM_Outcome.Lost:
				return UM_TBM_Outcome.Won;
			default:
				return outcome;
		}
	}
}

public class UM_TBM_Participant
{
	private readonly string _Playerid;
	private readonly string _DisplayName;
	private UM_TBM_ParticipantStatus _Status = UM_TBM_ParticipantStatus.Active;
	private UM_TBM_Outcome _Outcome = UM_TBM_Outcome.None;
	private Texture2D _SmallPhoto;

	public event Action<Texture2D> SmallPhotoLoaded = delegate { };

	public UM_TBM_Participant(string playerId, string displayName)
	{
		_Playerid = playerId;
		_DisplayName = displayName ?? string.Empty;
	}

	public UM_TBM_Participant(GP_Participant participant) : this(participant.PlayerId, participant.DisplayName)
	{
	}

	public UM_TBM_Participant(GK_TBM_Participant participant) : this(participant.PlayerId, participant.DisplayName)
	{
	}

	public string Playerid
	{
		get { return _Playerid; }
	}

	public string DisplayName
	{
		get { return _DisplayName; }
	}

	public bool IsPlayerDefined
	{
		get { return !string.IsNullOrEmpty(_Playerid); }
	}

	public UM_TBM_ParticipantStatus Status
	{
		get { return _Status; }
	}

	public UM_TBM_Outcome Outcome
	{
		get { return _Outcome; }
	}

	public Texture2D SmallPhoto
	{
		get { return _SmallPhoto; }
	}

	/// <summary>
	/// Answers on the next frame with a blank placeholder photo.
	/// </summary>
	public void LoadSmallPhoto()
	{
		if (_SmallPhoto == null)
		{
			_SmallPhoto = new Texture2D(64, 64);
		}
		UM_GameServiceManager.Instance.AnswerOnNextFrame(() => SmallPhotoLoaded(_SmallPhoto));
	}

	internal void SetResult(UM_TBM_ParticipantStatus status, UM_TBM_Outcome outcome)
	{
		_Status = status;
		_Outcome = outcome;
	}
}
