/*
 * Loads scenes asynchronously behind a LoaderScreen with a progress bar, on an object kept across
 * scenes. The public entry points work out a scene name and call the private LoadLevel. It shows
 * ads for some scenes, resets progress and time scale, stops replay recording, raises
 * OnPrepareSceneLoading and fades in. When the fade-in ends, a coroutine loads the scene, waits
 * SceneOpenDelay seconds, fills the bar and fades out, and then OnSceneLoad fires. While a load
 * runs, Update passes its progress to the bar.
 */
using UnityEngine;
using System;
using System.Collections;

public class LevelLoader : SA_Singleton<LevelLoader>
{

	string _lvl;
	LoaderScreen loaderScreen;
	AsyncOperation AsyncLoader;
	float SceneOpenDelay;

	public static event Action OnPrepareSceneLoading = delegate {};
	public static event Action OnSceneLoad = delegate {};
   
	void Awake ()
	{
		DontDestroyOnLoad(gameObject);
		GameObject loaderUI = ResourcesManager.LoadObjectPrefab("LoaderUI");

		if(loaderUI != null)
		{
			loaderUI.transform.parent = this.transform;
			// Searches the whole scene instead of the prefab's children, taking whichever active
			// LoaderScreen the search returns.
			loaderScreen = GameObject.FindObjectOfType<LoaderScreen>();
		}
	}

	void Update ()
	{
		if(AsyncLoader != null)
		{
			// After loading completes, the bar keeps its last reported value until OpenScene sets
			// it to 1.
			if(!AsyncLoader.isDone)
				loaderScreen.SetProgressFill(AsyncLoader.progress);
		}
	}

	/////////////////////////////////////////////////////PUBLIC API//////////////////////////////////////////////////////

	public void LoadNextTrack()
	{
		// Nothing happens when there is no next track.
		if(TracksConfig.Instance.NextTrack!= null)
		{
			LoadTrack(TracksConfig.Instance.NextTrack);
		}
	}

	public void LoadTrack( TrackTemplate tpl )
	{
		LoadLevel(tpl.Id);
	}

	public void LoadLevel(Scene scene)
	{
		// Tutorial1 and Garage open two seconds after loading; the delay is reset to zero once
		// used, so it applies to that load only.
		if (scene == Scene.Tutorial1||scene==Scene.Garage)
		{SceneOpenDelay = 2f;}
		LoadLevel(scene.ToString());
	}

	public void LoadDailyTrack()
	{
		// The next challenge is one past the recorded progress: progress 2 loads the prefix
		// followed by "3".
		int dailyTrackNumber = Singletone<PlayerData>.Instance.DailyChallengeProgress + 1;
		LoadLevel(GameConfig.DAILY_CHALLENGE_TRACK_PREFIX+dailyTrackNumber.ToString());
	}

	/////////////////////////////////////////////////////END PUBLIC API/////////////////////////////////////////////////////

	void LoadLevel(string levelName)
	{
		Debug.Log("+++ levelName:"+levelName);
		if(levelName.Equals(Scene.Garage.ToString()))
		{
            Adunion4Unity.Instance.ShowFullScreenAd("10");
		}
		if(levelName.Equals(Scene.Map.ToString()))
		{
            Adunion4Unity.Instance.ShowFullScreenAd("14");
		}
		_lvl = levelName;
		loaderScreen.SetProgressFill(0f);
		TimeManager.SetTimeScale(1f, true);
		Singletone<ST_ReplayController>.Instance.StopRecording();

		OnPrepareSceneLoading();
		loaderScreen.OnFadeIdCompleteAction += OnFadeIdCompleteAction;
		loaderScreen.FadeIn();
	}

	IEnumerator LoadLevelAsync(string LevelName)
	{
		TimeManager.SetTimeScale(1f, true);
		// AsyncLoader is not cleared afterwards; Update stops using it once isDone is true.
		AsyncLoader = Application.LoadLevelAsync(LevelName);
		yield return AsyncLoader;
		// Invoke counts scaled time, which was just set to 1, so the delay runs in real seconds.
		this.Invoke("OpenScene",SceneOpenDelay);
		SceneOpenDelay = 0f;
		yield return null;
	}

	void OpenScene()
	{
		loaderScreen.SetProgressFill(1f);
		PlayBack();
	}

	void PlayBack()
	{
		loaderScreen.FadeOut();
		// Subscribing after FadeOut starts still catches the callback, because the fade takes at
		// least one frame.
		loaderScreen.OnFadeOutCompleteAction += OnFadeOutCompleteAction;
	}

	void OnFadeIdCompleteAction()
	{
		if(loaderScreen != null)
			loaderScreen.OnFadeIdCompleteAction -= OnFadeIdCompleteAction;

		StartCoroutine ( LoadLevelAsync(_lvl));
	}

	void OnFadeOutCompleteAction()
	{
		if(loaderScreen != null)
			loaderScreen.OnFadeOutCompleteAction -= OnFadeOutCompleteAction;

		OnSceneLoad();
	}

}
