// Stand-in for the Ultimate Mobile ads mediation (AdMediation, M_*): a rewarded video plays to its end and is reported as finished; interstitials never load.
using System;
using System.Collections.Generic;
using UnityEngine;

public class AdMediation
{
	private static AdMediation _Instance;

	public event Action<M_VideoFinishResult> OnVideoFinished = delegate { };
	public event Action<M_InterstitialFinishResult> OnInterstitialFinished = delegate { };

	public static AdMediation Instance
	{
		get
		{
			if (_Instance == null)
			{
				_Instance = new AdMediation();
			}
			return _Instance;
		}
	}

	public void Init()
	{
	}

	public void LoadVideo()
	{
	}

	/// <summary>
	/// The video is watched to its end and reported, with the first video provider of the profile.
	/// </summary>
	public void ShowVideo()
	{
		M_MediationProfile profile = M_Settings.Instance.GetProfile(Application.platform);
		M_VideoProvider provider = profile != null && profile.VideoProviders.Count > 0 ? profile.VideoProviders[0] : M_VideoProvider.None;
		OnVideoFinished(new M_VideoFinishResult(provider, true));
	}

	/// <summary>
	/// No interstitial ever loads, so the game never shows one.
	/// </summary>
	public bool IsInterstitialReady
	{
		get { return false; }
	}

	public void LoadInterstitial()
	{
	}

	public void ShowInterstitial()
	{
	}
}

public class M_Settings
{
	private static M_Settings _Instance;

	public List<M_MediationProfile> Profiles = new List<M_MediationProfile>();
	public string UnityAds_Android_ID = string.Empty;
	public string UnityAds_IOS_ID = string.Empty;
	public string Vungle_Android_ID = string.Empty;
	public string Vungle_IOS_ID = string.Empty;

	public static M_Settings Instance
	{
		get
		{
			if (_Instance == null)
			{
				_Instance = new M_Settings();
			}
			return _Instance;
		}
	}

	public M_MediationProfile GetProfile(RuntimePlatform platform)
	{
		foreach (M_MediationProfile profile in Profiles)
		{
			if (profile.Platform == platform)
			{
				return profile;
			}
		}
		return Profiles.Count > 0 ? Profiles[0] : null;
	}
}

public class M_MediationProfile
{
	public RuntimePlatform Platform = RuntimePlatform.Android;
	public List<M_VideoProvider> VideoProviders = new List<M_VideoProvider>();
	public List<M_InterstitialProvider> InterstitialProviders = new List<M_InterstitialProvider>();
}

public class M_VideoFinishResult
{
	public readonly M_VideoProvider AdProviderNetwork;
	public readonly bool IsSucceeded;

	public M_VideoFinishResult(M_VideoProvider provider, bool isSucceeded)
	{
		AdProviderNetwork = provider;
		IsSucceeded = isSucceeded;
	}
}

public class M_InterstitialFinishResult
{
	public readonly M_InterstitialProvider AdProviderNetwork;

	public M_InterstitialFinishResult(M_InterstitialProvider provider)
	{
		AdProviderNetwork = provider;
	}
}
