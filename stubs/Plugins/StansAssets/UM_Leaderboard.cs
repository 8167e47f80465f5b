// Stand-in for the Ultimate Mobile leaderboard and score: the submitted scores, kept in memory and ranked on request.
using System.Collections.Generic;

public class UM_Leaderboard
{
	public string id;
	public string IOSId;
	public bool CurrentPlayerScoreLoaded;

	// Best score of each player, by player id.
	private readonly Dictionary<string, UM_Score> _Scores = new Dictionary<string, UM_Score>();

	public UM_Leaderboard(string id)
	{
		this.id = id;
		IOSId = id;
	}

	public string Id
	{
		get { return id; }
	}

	/// <summary>
	/// Keeps the player's best score. The game submits race times, so the lower score is the better one.
	/// </summary>
	public void ReportScore(UM_Player player, long score)
	{
		UM_Score best;
		if (_Scores.TryGetValue(player.PlayerId, out best) && best.LongScore <= score)
		{
			return;
		}
		_Scores[player.PlayerId] = new UM_Score(player, score, 0);
	}

	/// <summary>
	/// The scores of the collection, best first, ranked from 1. FRIENDS holds the local player and the
	/// friends; GLOBAL holds everyone. Every time span holds every score.
	/// </summary>
	public List<UM_Score> GetScoresList(UM_TimeSpan timeSpan, UM_CollectionType collection)
	{
		UM_GameServiceManager service = UM_GameServiceManager.Instance;
		List<UM_Score> list = new List<UM_Score>();
		foreach (UM_Score s in _Scores.Values)
		{
			string playerId = s.Player.PlayerId;
			if (collection == UM_CollectionType.GLOBAL || playerId == service.Player.PlayerId || service.FriendsList.Contains(playerId))
			{
				list.Add(s);
			}
		}
		list.Sort((a, b) => a.LongScore.CompareTo(b.LongScore));
		for (int i = 0; i < list.Count; i++)
		{
			list[i] = new UM_Score(list[i].Player, list[i].LongScore, i + 1);
		}
		return list;
	}

	public UM_Score GetScore(int rank, UM_TimeSpan timeSpan, UM_CollectionType collection)
	{
		List<UM_Score> list = GetScoresList(timeSpan, collection);
		if (rank < 1 || rank > list.Count)
		{
			return null;
		}
		return list[rank - 1];
	}

	public UM_Score GetCurrentPlayerScore(UM_TimeSpan timeSpan, UM_CollectionType collection)
	{
		string localId = UM_GameServiceManager.Instance.Player.PlayerId;
		foreach (UM_Score s in GetScoresList(timeSpan, collection))
		{
			if (s.Player.PlayerId == localId)
			{
				return s;
			}
		}
		return null;
	}
}

public class UM_Score
{
	private readonly UM_Player _Player;
	private readonly long _LongScore;
	private readonly int _Rank;

	public UM_Score(UM_Player player, long score, int rank)
	{
		_Player = player;
		_LongScore = score;
		_Rank = rank;
	}

	public UM_Player Player
	{
		get { return _Player; }
	}

	public long LongScore
	{
		get { return _LongScore; }
	}

	public int Rank
	{
		get { return _Rank; }
	}
}
