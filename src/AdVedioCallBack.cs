/*
 * Keeps one persistent component that runs timed calls into Adunion4Unity and hands ad results
 * back to game code. Callers store an action with SetCallback, and handleResult runs it when a
 * result string reports "1". Coroutines delay full-screen ads, video icons and arbitrary actions.
 * Update polls each frame: a pending pause shows an ad after three seconds, and Adunion4Unity's
 * startShow and stopShow flags drive a throttled loading image and the hiding of an icon.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AdVedioCallBack : MonoBehaviour {
    public enum AdType { 
        Garage ,
        GameOver,
        unlock,
        ADTYPE_NULL,
    }
    public AdType type = AdType.Garage;
    private Action callback = null;

    private readonly float AD_DELAY_TIME = 0.3f;
    private readonly float PAUSE_TIME = 3f;
    private bool pause = false;
    private float pauseTime = 0;
    private float showLoading = 0f;
    private bool canShow = false;
    private readonly float LOADING_CD = 10;

    public readonly string[] head = { "SkullHelmet", "Cap", "BlueKickHelmet", "SkullMask", "LsdHelmet", "SwimingMask", "PiratHat", "CowboyHat", "PankHair", "BlockerHelmet", "RedJokerHelmet", "BloodyHelmet", "VikingHelmet", "AcidWraithHelmet", "YellowSprayHelmet", "PinkHelmet", "Graphite", "SpoiledCandyHelmet", "InfernoHelmet", "PankHelmet", "RobotHead", "MirageHelmet", "HowWindHelmet", "GreenStan", "SpaceHelmet", "SwagHelmet", "InterstellarHelmet" };
    public readonly string[] body = { "RedBody", "PitBikeBody", "MirageBody", "RobotBody", "DarkBody", "ThornBody", "PinkBody", "InfernoBody", "GreenBody", "SkullBody", "SpaceBody", "SwagBody", "InterstellarBody" };
    public readonly string[] legs = { "RedLegs", "GreenLegs", "PitBikeLegs", "RobotLegs", "DarkLegs", "MirageLegs", "ThornLegs", "PinkLegs", "InfernoLegs", "SkullLegs", "SpaceLegs", "SwagLegs", "InterstellarLegs" };

    private static AdVedioCallBack mInstance;
    /// <summary>
    /// Lazily creates a host GameObject; AddComponent runs Awake, which assigns mInstance and keeps
    /// the object across scene loads.
    /// </summary>
    public static AdVedioCallBack Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = new GameObject().AddComponent<AdVedioCallBack>();

            }

            return mInstance;
        }
    }

    // Use this for initialization
    void Awake() {
        Debug.Log("+++ AdVedioCallBack Awake \nScreen width:" + Screen.width + "  height:" + Screen.height);
        // Any later instance's Awake overwrites this reference.
        mInstance = this;
        UnityEngine.Object.DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// Only the first comma-separated field is checked, so "1,x" runs the callback while "0" or an
    /// empty result does nothing. The callback is kept, so each later "1" runs it again.
    /// </summary>
    public void handleResult(string result)
    {
        Debug.Log("+++AdVedioCallBack handleResult: " + result);
        if (!string.IsNullOrEmpty(result))
        {
            string[] parts = result.Split(',');
            if (parts[0].Equals("1"))
            {
                Debug.Log("+++AdVedioCallBack str : " + parts[0]);
                if (callback != null)
                {
                    callback();
                }
            }
        }
    }


    /// <summary>
    /// Replaces any earlier callback; in debug mode it also runs at once, and a later "1" result
    /// runs it again.
    /// </summary>
    public void SetCallback(Action action)
    {
        callback = action;
        if (Adunion4Unity.debug)
        {
            action();
        }
    }

  
    // @ parameter type: 广告类型
    public void StartAdDelay(string type)
    {
        // The ad is skipped entirely while the stored VIDEO_STR preference equals 1.
        if (PlayerPrefs.GetInt(Adunion4Unity.VIDEO_STR, 0) == 1)
        {
            return;
        }
        StartCoroutine(AdDelay(type));
    }
    IEnumerator AdDelay(string type)
    {
        Debug.Log("+++ ad delay " + AD_DELAY_TIME + "s");
        yield return new WaitForSeconds(AD_DELAY_TIME);
        Adunion4Unity.Instance.ShowFullScreenAd(type);
    }

    public void StartIconDelay(string name, float time)
    {
        StartCoroutine(IconDelay(name, time));
    }
    IEnumerator IconDelay(string name, float time)
    {
        Debug.Log("+++ icon delay " + time + "s");
        yield return new WaitForSeconds(time);
        Adunion4Unity.Instance.ShowVideoIcon(name);
    }

    public void StartAction(Action act, float time)
    {
        StartCoroutine(ActDelay(act, time));
    }
    IEnumerator ActDelay(Action act, float time)
    {
        yield return new WaitForSeconds(time);
        Debug.Log("+++ action delay " + time + "s");
        act();
    }

    /// <summary>
    /// Calling this again restarts the three-second wait; Update shows the ad unless CancelSetPause
    /// runs first.
    /// </summary>
    public void SetPause()
    {
        pause = true;
        pauseTime = Time.realtimeSinceStartup;
    }

    public void CancelSetPause()
    {
        pause = false;
    }

    private void ShowPauseDelayAd()
    {
        // Example: SetPause at 100.0 s real time fires on the first frame at or after 103.0 s,
        // then clears pause so it fires once.
        if (pause && Time.realtimeSinceStartup - pauseTime >= PAUSE_TIME)
        {
            Adunion4Unity.Instance.ShowFullScreenAd("11");
            pause = false;
        }
    }

    void Update()
    {
        ShowPauseDelayAd();
        // showLoading starts at 0, so the first loading image waits until 10 s after startup;
        // afterwards it shows at most once per 10 s while startShow stays set.
        if(Adunion4Unity.Instance.startShow && !canShow && Time.realtimeSinceStartup - showLoading >= LOADING_CD)
        {
            showLoading = Time.realtimeSinceStartup;
            canShow = true;
        }
        if(Adunion4Unity.Instance.startShow && canShow)
        {
            Adunion4Unity.Instance.ShowLoadingImg();
            canShow = false;
        }
        // This hides the icon every frame while both conditions hold.
        if (Adunion4Unity.Instance.stopShow && Adunion4Unity.iconName.Contains("loading"))
        {
            Adunion4Unity.Instance.HiddenVideoIcon();
        }
    }
}
