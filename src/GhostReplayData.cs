/*
 * A recorded run on one track: bike id and level, track id, finish time, the rider's customization
 * ids and the ghost samples. It is a package (id ST_NetworkConfig.GhostReplayData): BuildPackage
 * writes the fields in that order and DecomposePackage reads them back, the samples as nested
 * GhostDataBundle packages. The byte constructor decomposes at once. The local record is kept in
 * PlayerData as the Base64 text of the package bytes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GhostReplayData : BRALEFEN_NetworkPackage
{
	protected string _BikeId = string.Empty;
	protected int _BikeLevel;
	protected string _Track = string.Empty;
	protected float _FinishTime;
	protected List<GhostDataBundle> _ReplayData = new List<GhostDataBundle>();
	protected List<string> _Customization = new List<string>();

	public GhostReplayData() : base(ST_NetworkConfig.GhostReplayData)
	{
	}

	public GhostReplayData(byte[] data) : base(data)
	{
		DecomposePackage();
	}

	public static GhostReplayData GetGhostDataOnTrack(TrackTemplate track)
	{
		string data = Singletone<PlayerData>.Instance.GetGhostData(track);
		if (string.IsNullOrEmpty(data))
		{
			return null;
		}
		return new GhostReplayData(Convert.FromBase64String(data));
	}

	public virtual void BuildPackage()
	{
		WriteValue(_BikeId);
		WriteValue(_BikeLevel);
		WriteValue(_Track);
		WriteValue(_FinishTime);
		WriteArray(_Customization.ToArray());
		WriteList(_ReplayData);
	}

	public virtual void DecomposePackage()
	{
		_BikeId = ReadValue<string>();
		_BikeLevel = ReadValue<int>();
		_Track = ReadValue<string>();
		_FinishTime = ReadValue<float>();
		_Customization = new List<string>(ReadArray<string>());
		_ReplayData = ReadList<GhostDataBundle>();
	}

	public void SaveLocalRecord()
	{
		Clear();
		BuildPackage();
		TrackTemplate track = NonMonoSingleton<TracksConfig>.Instance.GetTrackTemplate(_Track);
		Singletone<PlayerData>.Instance.SaveGhostData(track, Convert.ToBase64String(GetBytes()));
	}

	public void SetBikeID(string bikeId)
	{
		_BikeId = bikeId;
	}

	public void SetBikeLevel(int level)
	{
		_BikeLevel = level;
	}

	public void SetTrack(string trackId)
	{
		_Track = trackId;
	}

	public void SetFinishTime(float time)
	{
		_FinishTime = time;
	}

	public void SetCustomizationInfo(List<CustomizationTemplate> customization)
	{
		_Customization.Clear();
		if (customization == null)
		{
			return;
		}
		foreach (CustomizationTemplate tpl in customization)
		{
			_Customization.Add(tpl.Id);
		}
	}

	/// <summary>
	/// Copies the samples, because the caller clears its list afterwards.
	/// </summary>
	public void AddDataBundle(List<GhostDataBundle> bundles)
	{
		_ReplayData.AddRange(bundles);
	}

	public string BikeId
	{
		get
		{
			return _BikeId;
		}
	}

	public int BikeLevel
	{
		get
		{
			return _BikeLevel;
		}
	}

	public string Track
	{
		get
		{
			return _Track;
		}
	}

	public float FinishTime
	{
		get
		{
			return _FinishTime;
		}
	}

	public List<GhostDataBundle> RawData
	{
		get
		{
			return _ReplayData;
		}
	}

	public List<string> Customization
	{
		get
		{
			return _Customization;
		}
	}

	/// <summary>
	/// Ids the customization config no longer knows are left out.
	/// </summary>
	public List<CustomizationTemplate> CustomizationTemplates
	{
		get
		{
			List<CustomizationTemplate> templates = new List<CustomizationTemplate>();
			foreach (string id in _Customization)
			{
				CustomizationTemplate tpl;
				if (SA_Singleton<CustomizationConfig>.Instance.Customizations.TryGetValue(id, out tpl))
				{
					templates.Add(tpl);
				}
			}
			return templates;
		}
	}
}
