/*
 * The game's data of one turn-based duel. The match carries a package (id
 * ST_NetworkConfig.ST_TBM_MatchDataID) holding one MultiplayerReplayData per participant who has
 * raced: the participant id, the stake, the bike, the track, the finish time and the ghost. Both
 * race the track of the first replay; a new match takes a random track the local player has
 * opened.
 */
using System.Collections.Generic;
using UnityEngine;

public class ST_TBM_MatchData
{
	private UM_TBM_Match _Match;
	private List<MultiplayerReplayData> _ParticipantsData = new List<MultiplayerReplayData>();
	private TrackTemplate _Track;

	public ST_TBM_MatchData(UM_TBM_Match match)
	{
		_Match = match;

		byte[] data = match.Data;
		if (data != null && data.Length > 0)
		{
			BRALEFEN_NetworkPackage package = new BRALEFEN_NetworkPackage(data);
			if (package.Id == ST_NetworkConfig.ST_TBM_MatchDataID)
			{
				_ParticipantsData = package.ReadList<MultiplayerReplayData>();
			}
		}
	}

	public UM_TBM_Match Match
	{
		get
		{
			return _Match;
		}
	}

	public List<MultiplayerReplayData> ParticipantsData
	{
		get
		{
			return _ParticipantsData;
		}
	}

	/// <summary>
	/// -1 while the local player has not raced in this match.
	/// </summary>
	public int LocalPlayerPot
	{
		get
		{
			MultiplayerReplayData replay = LocalReplay;
			return replay == null ? -1 : replay.Pot;
		}
	}

	public float LocalPlayerTime
	{
		get
		{
			MultiplayerReplayData replay = LocalReplay;
			return replay == null ? 0 : replay.FinishTime;
		}
	}

	public float CompetitorTime
	{
		get
		{
			MultiplayerReplayData replay = CompetitorReplay;
			return replay == null ? 0 : replay.FinishTime;
		}
	}

	public MultiplayerReplayData CompetitorReplay
	{
		get
		{
			return _ParticipantsData.Find(r => r.ParticipantID != LocalParticipantId);
		}
	}

	public TrackTemplate Track
	{
		get
		{
			if (_Track == null)
			{
				if (_ParticipantsData.Count > 0)
				{
					_Track = NonMonoSingleton<TracksConfig>.Instance.GetTrackTemplate(_ParticipantsData[0].Track);
				}
				else
				{
					List<TrackTemplate> opened = new List<TrackTemplate>();
					foreach (TrackTemplate track in NonMonoSingleton<TracksConfig>.Instance.Tracks.Values)
					{
						if (track.State != TrackState.Closed)
						{
							opened.Add(track);
						}
					}
					_Track = opened[Random.Range(0, opened.Count)];
				}
			}
			return _Track;
		}
	}

	/// <summary>
	/// Replaces an earlier replay of the same participant.
	/// </summary>
	public void SetReplay(MultiplayerReplayData replay)
	{
		_ParticipantsData.RemoveAll(r => r.ParticipantID == replay.ParticipantID);
		_ParticipantsData.Add(replay);
	}

	public byte[] GetBytes()
	{
		BRALEFEN_NetworkPackage package = new BRALEFEN_NetworkPackage(ST_NetworkConfig.ST_TBM_MatchDataID);
		package.WriteList(_ParticipantsData);
		return package.GetBytes();
	}

	public string LocalParticipantId
	{
		get
		{
			return _Match.LocalParticipant.Playerid;
		}
	}

	private MultiplayerReplayData LocalReplay
	{
		get
		{
			return _ParticipantsData.Find(r => r.ParticipantID == LocalParticipantId);
		}
	}
}
