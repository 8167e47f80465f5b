// Stand-in for the Ultimate Mobile game service (Google Play / Game Center sign-in, friends, leaderboards, achievements): one local player, connected on start, scores and unlocked achievements kept in memory.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UM_GameServiceManager : SA_Singleton<UM_GameServiceManager>
{
	public const string LocalPlayerId = "local_player";
	public const string LocalPlayerName = "Player";

	public static event Action OnPlayerConnected = delegate { };
	public static event Action OnPlayerDisconnected = delegate { };
	public static event Action<UM_Result> ActionFriendsListLoaded = delegate { };
	public static event Action<UM_Result> ActionLeaderboardsInfoLoaded = delegate { };
	public static event Action<UM_LeaderboardResult> ActionScoreSubmitted = delegate { };
	public static event Action<UM_LeaderboardResult> ActionScoresListLoaded = delegate { };

	private UM_ConnectionState _ConnectionState = UM_ConnectionState.CONNECTED;
	private readonly UM_Player _Player = new UM_Player(LocalPlayerId, LocalPlayerName);
	private readonly List<string> _FriendsList = new List<string>();
	private readonly Dictionary<string, UM_Player> _Players = new Dictionary<string, UM_Player>();
	private readonly List<UM_Leaderboard> _SubmittedLeaderboards = new List<UM_Leaderboard>();
	// Answers to load requests, given on the next frame as the service answers them.
	private readonly List<Action> _PendingAnswers = new List<Action>();
	/// <summary>
	/// The ids of the achievements unlocked, in order.
	/// </summary>
	public readonly List<string> UnlockedAchievements = new List<string>();

	void Awake()
	{
		DontDestroyOnLoad(gameObject);
		_Players[_Player.PlayerId] = _Player;
	}

	void Start()
	{
		Connect();
	}

	void Update()
	{
		if (_PendingAnswers.Count == 0)
		{
			return;
		}
		Action[] answers = _PendingAnswers.ToArray();
		_PendingAnswers.Clear();
		foreach (Action answer in answers)
		{
			answer();
		}
	}

	public void Connect()
	{
		_ConnectionState = UM_ConnectionState.CONNECTED;
		OnPlayerConnected();
	}

	public void Disconnect()
	{
		_ConnectionState = UM_ConnectionState.DISCONNECTED;
		OnPlayerDisconnected();
	}

	public UM_ConnectionState ConnectionSate
	{
		get { return _ConnectionState; }
	}

	public bool IsConnected
	{
		get { return _ConnectionState == UM_ConnectionState.CONNECTED; }
	}

	public UM_Player Player
	{
		get { return _Player; }
	}

	/// <summary>
	/// Ids of the local player's friends: none, unless a test adds some with AddFriend.
	/// </summary>
	public List<string> FriendsList
	{
		get { return _FriendsList; }
	}

	public void AddFriend(string playerId, string name)
	{
		_Players[playerId] = new UM_Player(playerId, name);
		if (!_FriendsList.Contains(playerId))
		{
			_FriendsList.Add(playerId);
		}
	}

	public UM_Player GetPlayer(string playerId)
	{
		UM_Player player;
		return _Players.TryGetValue(playerId, out player) ? player : null;
	}

	public bool IsParticipantFriend(UM_TBM_Participant participant)
	{
		return participant != null && _FriendsList.Contains(participant.Playerid);
	}

	public void LoadFriends()
	{
		_PendingAnswers.Add(() => ActionFriendsListLoaded(new UM_Result(true)));
	}

	/// <summary>
	/// Gives a service's answer on the next frame (the turn-based matches answer through it).
	/// </summary>
	internal void AnswerOnNextFrame(Action answer)
	{
		_PendingAnswers.Add(answer);
	}

	public void UnlockAchievement(string achievementId)
	{
		Debug.Log("UM_GameServiceManager: achievement " + achievementId);
		UnlockedAchievements.Add(achievementId);
	}

	/// <summary>
	/// A leaderboard of the settings, or one that got scores without being in them; null for an unknown id.
	/// </summary>
	public UM_Leaderboard GetLeaderboard(string leaderboardId)
	{
		foreach (UM_Leaderboard lb in UltimateMobileSettings.Instance.Leaderboards)
		{
			if (lb.id == leaderboardId)
			{
				return lb;
			}
		}
		foreach (UM_Leaderboard lb in _SubmittedLeaderboards)
		{
			if (lb.id == leaderboardId)
			{
				return lb;
			}
		}
		return null;
	}

	public void LoadLeaderboardsInfo()
	{
		_PendingAnswers.Add(() =>
		{
			foreach (UM_Leaderboard lb in UltimateMobileSettings.Instance.Leaderboards)
			{
				lb.CurrentPlayerScoreLoaded = true;
			}
			ActionLeaderboardsInfoLoaded(new UM_Result(true));
		});
	}

	public void SubmitScore(string leaderboardId, long score)
	{
		UM_Leaderboard lb = GetLeaderboard(leaderboardId);
		if (lb == null)
		{
			lb = new UM_Leaderboard(leaderboardId);
			_SubmittedLeaderboards.Add(lb);
		}
		lb.ReportScore(_Player, score);
		lb.CurrentPlayerScoreLoaded = true;
		ActionScoreSubmitted(new UM_LeaderboardResult(lb, true));
	}

	public void LoadTopScores(string leaderboardId, int maxResults, UM_TimeSpan timeSpan, UM_CollectionType collection)
	{
		_PendingAnswers.Add(() =>
		{
			UM_Leaderboard lb = GetLeaderboard(leaderboardId);
			if (lb != null)
			{
				lb.CurrentPlayerScoreLoaded = true;
			}
			ActionScoresListLoaded(new UM_LeaderboardResult(lb, lb != null));
		});
	}
}

public class UM_Player
{
	private readonly string _PlayerId;
	private readonly string _Name;
	private Texture2D _SmallPhoto;
	private Texture2D _BigPhoto;

	public event Action<Texture2D> SmallPhotoLoaded = delegate { };
	public event Action<Texture2D> BigPhotoLoaded = delegate { };

	public UM_Player(string playerId, string name)
	{
		_PlayerId = playerId;
		_Name = name;
	}

	public string PlayerId
	{
		get { return _PlayerId; }
	}

	public string Name
	{
		get { return _Name; }
	}

	/// <summary>
	/// Null until loaded; the loaded photo is a blank placeholder.
	/// </summary>
	public Texture2D SmallPhoto
	{
		get { return _SmallPhoto; }
	}

	public Texture2D BigPhoto
	{
		get { return _BigPhoto; }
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

	public void LoadBigPhoto()
	{
		if (_BigPhoto == null)
		{
			_BigPhoto = new Texture2D(256, 256);
		}
		BigPhotoLoaded(_BigPhoto);
	}
}
