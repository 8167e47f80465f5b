/*
 * Changes scenes behind a full-screen fade, using a BlackScreen prefab kept under an object that
 * survives scene loads. LoadLevel shows ads for some scenes, resets time scale, stops replay
 * recording and starts the fade-in. When the screen is covered, the fade-in callback loads the
 * stored scene and starts the fade-out, whose callback raises OnSceneLoad. Each callback
 * unsubscribes itself so a later load does not fire it twice. _lvl carries the scene name from
 * LoadLevel to the fade-in callback.
 */
using UnityEngine;
using System;

public class BlackLevelLoader : SA_Singleton<BlackLevelLoader>
{
    string _lvl;
    BlackScreen loaderScreen;

    public static event Action OnSceneLoad = delegate { };

    void Awake()
    {
        // Kept alive across the load so the fade-out and its callback can finish after the old
        // scene is replaced.
        DontDestroyOnLoad(gameObject);
        GameObject loaderUI = ResourcesManager.LoadObjectPrefab("BlackScreen");

        if (loaderUI != null)
        {
            loaderUI.transform.parent = transform;
            loaderScreen = loaderUI.GetComponentInChildren<BlackScreen>();
        }
    }

    /////////////////////////////////////////////////////PUBLIC API//////////////////////////////////////////////////////

    public void LoadLevel(Scene level)
    {
        // The enum member's name is used as the scene name.
        LoadLevel(level.ToString());
    }

    //////////////////////////////////////END PUBLIC API//////////////////////////////////////////////////////

    void LoadLevel(string lvl)
    {
        Debug.Log("+++ BlackLevelLoader LoadLevel  " + lvl);
        if (lvl.Equals(Scene.Garage.ToString()))
        {
            Adunion4Unity.Instance.ShowFullScreenAd("10");
        }
        if (lvl.Equals(Scene.TrackBlocks.ToString()))
        {
            Adunion4Unity.Instance.ShowFullScreenAd("13");
        }
        if (lvl.Equals(Scene.Map.ToString()))
        {
            // Map also sets the ad callback type to unlock before requesting the ad.
            AdVedioCallBack.Instance.type = AdVedioCallBack.AdType.unlock;
            Adunion4Unity.Instance.ShowFullScreenAd("14");
        }

        _lvl = lvl;
        // Resetting the scale keeps the WaitForSeconds pauses in the fade coroutines, which run on
        // scaled time, from stalling in a slowed or stopped game.
        TimeManager.SetTimeScale(1f, true);
        Singletone<ST_ReplayController>.Instance.StopRecording();

        loaderScreen.OnFadeIdCompleteAction += OnFadeIdCompleteAction;
        loaderScreen.FadeIn();
    }

    /// <summary>
    /// Runs method once the screen is fully covered, then fades back without changing scene.
    /// </summary>
    void PlayBlackScreen(Action method)
    {
        loaderScreen.WhenScreenIsBlack = method;
        loaderScreen.FadeInAndOut();
    }

    void LoadLevelAsync(string LevelName)
    {
        TimeManager.SetTimeScale(1f, true);
        Application.LoadLevel(LevelName);
        // The fade-out starts right after the load request; this object and its screen survive the
        // load because of DontDestroyOnLoad.
        PlayBack();
    }

    void PlayBack()
    {
        loaderScreen.FadeOut();
        // Subscribing after FadeOut starts still catches the callback, because ToTransparent waits
        // 0.1 s before it can finish.
        loaderScreen.OnFadeOutCompleteAction += OnFadeOutCompleteAction;
    }

    void OnFadeIdCompleteAction()
    {
        if (loaderScreen != null)
            loaderScreen.OnFadeIdCompleteAction -= OnFadeIdCompleteAction;

        LoadLevelAsync(_lvl);
    }

    void OnFadeOutCompleteAction()
    {
        if (loaderScreen != null)
            loaderScreen.OnFadeOutCompleteAction -= OnFadeOutCompleteAction;

        OnSceneLoad();
    }

}
