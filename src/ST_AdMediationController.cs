/*
 * Sets up ad mediation once, shows interstitials and rewarded videos, and handles their finish.
 * Initialize stores provider ids in the settings and sends a server request.
 * InitwithProvidersProfiles or InitWithDefaultProfile then builds one profile for the running
 * platform and starts mediation. StartVideoAd stores a reward and a source, which OnVideoFinished
 * pays out, reports and clears. After each finished ad, the next ad of that kind is loaded.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
public class ST_AdMediationController : SA_Singleton<ST_AdMediationController> 
{

    private AdRewardTemplate CurrentReward;
	
	private bool _IsInitialized;

	
	private string LastSource = string.Empty;
	
	// --------------------------------------
	// EVENTS
	// --------------------------------------	
	
	public static event Action AdClosed = delegate {};
	


	
	
	
	void Awake() {
		// Kept across scene loads, so its mediation subscriptions and any pending reward survive a
		// scene change.
		DontDestroyOnLoad(gameObject);
	}
	
	

    public void Initialize()
    {
		// The flag is set before any work, so later calls return at once and the server request
		// goes out only once.
		if(_IsInitialized) 
		{
			return;
		}
		_IsInitialized = true;
		
		M_Settings.Instance.UnityAds_Android_ID = "YOUR_UNITY_ADS_ANDROID_ID";
        M_Settings.Instance.UnityAds_IOS_ID = "YOUR_UNITY_ADS_IOS_ID";
        M_Settings.Instance.Vungle_IOS_ID = "YOUR_VUNGLE_IOS_ID";
        M_Settings.Instance.Vungle_Android_ID = "YOUR_VUNGLE_ANDROID_ID";

        GoogleMobileAdSettings.Instance.IOS_InterstisialsUnitId = "YOUR_ADMOB_IOS_INTERSTITIAL_UNIT_ID";
        GoogleMobileAdSettings.Instance.IOS_BannersUnitId = "YOUR_ADMOB_IOS_BANNER_UNIT_ID";

        GoogleMobileAdSettings.Instance.Android_InterstisialsUnitId = "YOUR_ADMOB_ANDROID_INTERSTITIAL_UNIT_ID";
        GoogleMobileAdSettings.Instance.Android_BannersUnitId = "YOUR_ADMOB_ANDROID_BANNER_UNIT_ID";

		WS_GetAds profilesServerLoader = new WS_GetAds();
		profilesServerLoader.Send();
    }

    public void InitwithProvidersProfiles(List<string> video, List<string> interstitial)
    {
         M_MediationProfile profile = new M_MediationProfile();
        
		 
        // Names must match exactly, including case. Unknown names are skipped, and a name listed
        // twice adds its provider twice.
        foreach(string vid in video){
            if(vid.Equals("UnityAds")) profile.VideoProviders.Add(M_VideoProvider.UnityAds);
            if(vid.Equals("Vungle")) profile.VideoProviders.Add(M_VideoProvider.Vungle);
            if(vid.Equals("Chartboost")) profile.VideoProviders.Add(M_VideoProvider.Chartboost);
        }
        
        foreach(string inter in interstitial){
             if(inter.Equals("AdMob")) profile.InterstitialProviders.Add(M_InterstitialProvider.AdMob);
             if(inter.Equals("iAd")) profile.InterstitialProviders.Add(M_InterstitialProvider.iAd);
             if(inter.Equals("Chartboost")) profile.InterstitialProviders.Add(M_InterstitialProvider.Chartboost);
        }

        profile.Platform = Application.platform;

        // After this step the settings hold exactly one profile, the one built here.
        M_Settings.Instance.Profiles.Clear();
        M_Settings.Instance.Profiles.Add(profile);

        StartMediation();

    }

    public void InitWithDefaultProfile()
    {
        M_MediationProfile profile = new M_MediationProfile();

        profile.VideoProviders.Add(M_VideoProvider.UnityAds);
        profile.VideoProviders.Add(M_VideoProvider.Vungle);
        profile.VideoProviders.Add(M_VideoProvider.Chartboost);

        profile.InterstitialProviders.Add(M_InterstitialProvider.AdMob);
        profile.InterstitialProviders.Add(M_InterstitialProvider.Chartboost);

        profile.Platform = Application.platform;

        M_Settings.Instance.Profiles.Clear();
        M_Settings.Instance.Profiles.Add(profile);

        StartMediation();
    }
	
	private void StartMediation() 
	{		
		AdMediation.Instance.OnInterstitialFinished += OnInterstitialFinished;
		AdMediation.Instance.OnVideoFinished += OnVideoFinished;
		
		Debug.Log("ST_AdMediationController Initialize()");
		AdMediation.Instance.Init();
		
		// One interstitial and one video start loading right away, so the first show can find one
		// ready.
		LoadInterstitial();
		LoadVideo();
	}
	
	private void LoadInterstitial() 
	{
		Debug.Log("ST_AdMediationController LoadInterstitial()");
		AdMediation.Instance.LoadInterstitial();
	}
	
	public void ShowInterstitial()
	{
		Debug.Log("ST_AdMediationController ShowInterstitial() " + AdMediation.Instance.IsInterstitialReady);
		
		// When no interstitial is ready, nothing is shown this time; a load starts, and a later
		// call can show it.
		if(AdMediation.Instance.IsInterstitialReady) 
		{
			AdMediation.Instance.ShowInterstitial();
		}
		else 
		{
			AdMediation.Instance.LoadInterstitial();
		}
	}



	private void LoadVideo() 
	{
		Debug.Log("ST_AdMediationController LoadVideo()");
		AdMediation.Instance.LoadVideo();
	}
	
	public void StartVideoAd( AdRewardTemplate tpl, string last_source = "")
	{ 
		// Kept until OnVideoFinished. A second call before the video finishes replaces both the
		// reward and the source.
		CurrentReward = tpl;
		LastSource = last_source;
	
        ShowVideo();
	}
	
	private void ShowVideo() 
	{
		Debug.Log("ST_AdMediationController ShowVideo()");
		
		if(IsVideoReady) 
		{
			AdMediation.Instance.ShowVideo();
		}
		else 
		{
			AdMediation.Instance.LoadVideo();
		}
	}
	

	private void OnVideoFinished(M_VideoFinishResult result) 
	{
		// The reward is granted whatever the result holds, then cleared, so a later finish pays
		// nothing unless StartVideoAd runs again.
		if(CurrentReward != null)
		{
			CurrentReward.RewardPlayer();
			CurrentReward = null;
		}
		
		Dictionary<string,object> parameters = new Dictionary<string,object> ();  
		parameters.Add("Type", "Video");  
		parameters.Add("Network",  result.AdProviderNetwork.ToString());  
		// LastSource is the empty string when StartVideoAd was called without a source.
		parameters.Add("Source", LastSource); 

		ST_AnalyticManager.SendEvent(EventName.AdView, parameters);

		WS_AdWatch request = new WS_AdWatch(WS_AdWatch.VIDEO_ADS_TYPE , result.AdProviderNetwork.ToString());
		request.Send();
		
		// Raised after the reward and the reports, so listeners see the updated state. The next
		// video is then loaded.
		AdClosed();
		LoadVideo();
	}
	
	private void OnInterstitialFinished(M_InterstitialFinishResult result) 
	{   
		// Interstitials only report the watch; they carry no reward and raise no AdClosed.
		WS_AdWatch request = new WS_AdWatch(WS_AdWatch.INTERSTISIAL_ADS_TYPE , result.AdProviderNetwork.ToString());
		request.Send();
		LoadInterstitial();
	}




	
	// --------------------------------------
	// GET / SET
	// --------------------------------------

	public bool IsVideoReady 
	{
        get {
            return true;
        }
		
	}
}
