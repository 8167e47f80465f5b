/*
 * Loads track definitions once at construction from the tracks sheet, keyed by the column A id and
 * numbered 0, 1, 2 in row order. Each row supplies a name, star time thresholds, cash rewards,
 * penalties, a leaderboard id, bonuses and four handling stats from columns B–S. Tracks are looked
 * up by id or by that index. LastPlayedTrack, CurrentTrack and NextTrack resolve through those
 * lookups from the player's saved id, the loaded scene name and the current index plus one.
 */
using UnityEngine;
using System.Collections.Generic;

public class TracksConfig : NonMonoSingleton<TracksConfig>   
{

	private Dictionary<string,TrackTemplate> _Tracks = new Dictionary<string, TrackTemplate>();

	public TracksConfig()
	{
		LoadTracksConfig();
	}
	
	/// <summary>
	/// Linear search for the template whose Index matches. Returns null when no track has that
	/// index, for example one past the last row.
	/// </summary>
	public TrackTemplate  GetTrackTemplate(int index)
	{
		foreach (KeyValuePair<string, TrackTemplate> entry in _Tracks)
		{
			TrackTemplate tpl = entry.Value;
			if(tpl.Index == index)
			{
				return tpl;
			}
		}

		return null;
	}

	/// <summary>
	/// Returns null for an unknown id, without logging.
	/// </summary>
	public TrackTemplate GetTrackTemplate(string trackId)
	{
		if(_Tracks.ContainsKey(trackId))
		{
			return _Tracks[trackId];	
		}

		return null;
	}

	public Dictionary<string,TrackTemplate> Tracks
	{
		get
		{
			return _Tracks;	
		}
	}

	public TrackTemplate LastPlayedTrack
	{
		get
		{
			return GetTrackTemplate(Singletone<PlayerData>.Instance.LastPlayedTrackId);
		}
	}
	
	public TrackTemplate CurrentTrack
	{
		get
		{
			// The loaded scene's name is treated as a track id, so track scenes must be named
			// after the column A ids. In any other scene this is null.
			return GetTrackTemplate(Application.loadedLevelName);
		}
	}
	
	/// <summary>
	/// In the scene for index 3 this returns index 4, and on the last track it returns null. When
	/// the current scene is not a track, nextIndex stays 0 and the result is the track at index 1,
	/// not index 0.
	/// </summary>
	public TrackTemplate NextTrack
	{
		get
		{
			int nextIndex = 0;
			if(CurrentTrack != null) nextIndex = CurrentTrack.Index;

			return GetTrackTemplate(nextIndex + 1);
		}
	}

	public int TracksQuantity
	{
		get
		{
			return _Tracks.Count;	
		}
	}
	
	private void LoadTracksConfig()
	{
		GDCellRange range = new GDCellRange("A2",GDRanageDirection.Collumn);
		
		List<string> IDs = GoogleDocAPI.GetList<string>(GameConfig.CONFIG_DOC, range, GameConfig.TRACKS_WORK_SHEET_NAME);
		
		int count = 2;
		// Index counts loaded rows separately from count, the spreadsheet row, so index always
		// equals row minus 2.
		int index = 0;
		foreach(string id in IDs) 
		{	
			TrackTemplate tpl = new TrackTemplate();
			
			tpl.Id =  id;
			tpl.Index = index;
			
			GDCell cell  = new GDCell ("B" + count.ToString ());
			// Cell values come from the sheet with numeric id 0, while the ids come from
			// TRACKS_WORK_SHEET_NAME.
			tpl.Name  = GoogleDocAPI.GetValue<string>(GameConfig.CONFIG_DOC, cell,  0);
			
			cell  = new GDCell ("C" + count.ToString ());
			tpl.Star3Time  = GoogleDocAPI.GetValue<int>(GameConfig.CONFIG_DOC, cell, 0);  

			cell  = new GDCell ("D" + count.ToString ());
			tpl.Star2Time  = GoogleDocAPI.GetValue<int>(GameConfig.CONFIG_DOC, cell, 0);  

			cell  = new GDCell ("E" + count.ToString ());
			tpl.Star1Time  = GoogleDocAPI.GetValue<int>(GameConfig.CONFIG_DOC, cell,  0);

			cell  = new GDCell ("F" + count.ToString ());
			tpl.OneStarCash  = GoogleDocAPI.GetValue<int>(GameConfig.CONFIG_DOC, cell,  0);

			cell  = new GDCell ("G" + count.ToString ());
			tpl.TwoStarsCash  = GoogleDocAPI.GetValue<int>(GameConfig.CONFIG_DOC, cell, 0);

			cell  = new GDCell ("H" + count.ToString ());
			tpl.ThreeStarsCash  = GoogleDocAPI.GetValue<int>(GameConfig.CONFIG_DOC, cell,  0);

			cell  = new GDCell ("I" + count.ToString ());
			tpl.DefaultCash  = GoogleDocAPI.GetValue<int>(GameConfig.CONFIG_DOC, cell,  0);

			cell  = new GDCell ("J" + count.ToString ());
			// CrashPenalty is the only float read. The other numeric columns are ints, and M holds
			// the leaderboard id as a string.
			tpl.CrashPenalty  = GoogleDocAPI.GetValue<float>(GameConfig.CONFIG_DOC, cell,  0);

			cell  = new GDCell ("K" + count.ToString ());
			tpl.MaxPenalty  = GoogleDocAPI.GetValue<int>(GameConfig.CONFIG_DOC, cell,  0);

			cell  = new GDCell ("L" + count.ToString ());
			tpl.AdsFreeCoins  = GoogleDocAPI.GetValue<int>(GameConfig.CONFIG_DOC, cell,  0);

			cell  = new GDCell ("M" + count.ToString ());
			tpl.LeaderboardId  = GoogleDocAPI.GetValue<string>(GameConfig.CONFIG_DOC, cell,  0);

			cell  = new GDCell ("N" + count.ToString ());
			tpl.ThreeStarsBonus  = GoogleDocAPI.GetValue<int>(GameConfig.CONFIG_DOC, cell,  0);

			cell  = new GDCell ("O" + count.ToString ());
			tpl.NewRecordBonus  = GoogleDocAPI.GetValue<int>(GameConfig.CONFIG_DOC, cell,  0);
		
			cell  = new GDCell ("P" + count.ToString ());
			tpl.TopSpeed  = GoogleDocAPI.GetValue<int>(GameConfig.CONFIG_DOC, cell,  0);

			cell  = new GDCell ("Q" + count.ToString ());
			tpl.Grip  = GoogleDocAPI.GetValue<int>(GameConfig.CONFIG_DOC, cell,  0);

			cell  = new GDCell ("R" + count.ToString ());
			tpl.Acceleration  = GoogleDocAPI.GetValue<int>(GameConfig.CONFIG_DOC, cell,  0);

			cell  = new GDCell ("S" + count.ToString ());
			tpl.Stability  = GoogleDocAPI.GetValue<int>(GameConfig.CONFIG_DOC, cell,  0);
			
			
			// A duplicate id makes Add throw and ends the load.
			_Tracks.Add(tpl.Id, tpl);
			
			count ++;
			index ++;
		}
	}

}//end of class
