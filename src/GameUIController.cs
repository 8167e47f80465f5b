/*
 * Runs the in-race HUD and menus: it turns on-screen button presses into eight control events,
 * shows and hides HUD objects, and moves between the racing, paused, dead and finished states.
 * Awake subscribes to the screenshot maker, to the gameplay controller's die and restart actions,
 * and to block unlocks. A death shows the death panel. A restart rebuilds the HUD, releases every
 * control and, in daily mode, spends one effort. Pause and Play are a matched pair of steps, and
 * FinishRace picks a win screen from the gameplay mode flags. Ad, store and popup callbacks
 * restore daily efforts or pay rewards, then reload a track.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

public class GameUIController : Singletone<GameUIController> 
{
    /// <summary>
    /// Each event starts with an empty delegate, so the raise methods can invoke it without a null
    /// check even when nothing has subscribed.
    /// </summary>
    public GameUIController()
    {
        OnGoPress = delegate { };
        OnGoRelease = delegate { };
        OnStopPress = delegate { };
        OnStopRelease = delegate { };
        OnTiltLeftPress = delegate { };
        OnTiltLeftRelease = delegate { };
        OnTiltRightPress = delegate { };
        OnTiltRightRelease = delegate { };
    }

    /// <summary>
    /// The public button methods raise these events. OnBorn raises all four release events so no
    /// control stays held after a restart.
    /// </summary>
    public  event Action OnGoPress;
    public event Action OnGoRelease;
    public event Action OnStopPress;
    public event Action OnStopRelease;
    public event Action OnTiltLeftPress;
    public event Action OnTiltLeftRelease;
    public event Action OnTiltRightPress;
    public event Action OnTiltRightRelease;
	
    private const string CameraDieEffect = "CamerraDieEffect";

    private const int MAX_EFFORTS = 4;
	
	/// <summary>
	/// Pause, Play and FinishRace animate Menu and fade MenuFader together.
	/// </summary>
	public GameObject Menu;
	public AlphaFader MenuFader;
	public GameObject WinScreen;

	public GameObject DailyWinScreen;
    public GameObject MultiplayerWinScreen;

    public GameObject Helmet;
	public GameObject TimerPanel;
	
	public UnityEngine.UI.Button PauseButton;
	public UnityEngine.UI.Button HelmetButton;

	public InfoLabel InfoLabel;
	
	public GameObject DiePanel;
	public GameObject ScreenShotButton;
	public GameObject DiePanelAnim;
	public GameObject DownGradient;
	public GameObject UpGradient;

	public GameObject GameMenu;
	
	//ScreenShot
	public GameObject ScreenshotPanel;
	public UnityEngine.UI.Image ScreenshotImage;

	/// <summary>
	/// HideUI and ShowUI toggle these objects as a group. Null entries are skipped rather than
	/// raising an error.
	/// </summary>
	public List<GameObject> UI = new List<GameObject>();


    // Challenge Effortses Indicator
    public GameObject NormalReset;
    /// <summary>
    /// These are shown only in daily mode by UpdateChallengeEffortsIndicators, which writes the
    /// same effort count to both texts.
    /// </summary>
    public GameObject EffortsIndicator;
    public UnityEngine.UI.Text EffortsText;

    public GameObject InGameEffortsIndicator;
    public UnityEngine.UI.Text InGameEffortsText;

    // Multiplayer Effortses Indicator
    public GameObject MultiplayerEffortsIndicator;
    public UnityEngine.UI.Text MultiplayerEffortsText;

	public GameObject Go;
	public GameObject BreakButton;

	/// <summary>
	/// For gyro control this takes the place of BreakButton.
	/// </summary>
	public GameObject BreakGyro;
	
	public GameObject TiltAngleIndicator;

	public GameObject LeftTilt;
	public GameObject RightTilt;


    void Awake()
    {
        // Gyro players get no tilt buttons and use the gyro brake from the start.
        if (Singletone<PlayerData>.Instance.ControlType == ControlType.gyro)
        {
            HideLeftRight();

            ShowGyroBreak();
        }
		
		Singletone<ScreenShotMaker>.Instance.OnScreenshotReady += OnScreenShotMaker;
		Singletone<ScreenShotMaker>.Instance.OnWinScreenshotReady += OnWinScreenShotMaker;
		Singletone<GamePlayController>.Instance.OnDieAction += OnDie;
		Singletone<GamePlayController>.Instance.OnRestartAction += OnBorn;

        // The FPS counter is started only when analytics testing mode is on.
        if (GoogleAnalyticsSettings.Instance.IsTestingModeEnabled)
        {
            Singletone<FPSCounter>.Instance.Init();
        }

        // This is a static event, so OnDestroy removes the handler again.
        UnlockController.ActionBlockUnlocked += HandleBlockUnlockedAction;
    }

    void Start()
    {
        // Passing true shows the daily effort count without spending an effort. Later calls from
        // OnBorn pass false and spend one per restart.
        UpdateChallengeEffortsIndicators(true);
        UpdateMultiplayerEffortsIndicators();
    }
	
	/// <summary>
	/// Starts true so the first ShowHelmetButton call shows the button. ShowHelmetButton and
	/// HideHelmetButton each return early when the flag already matches, so their animations are
	/// not replayed.
	/// </summary>
	bool IsHelmetHideed = true;
	
	public bool IsPaused
	{
		get { return _IsPaused; }
	}
	
	/// <summary>
	/// Pause sets this flag and Play clears it.
	/// </summary>
	bool _IsPaused;
	
	public void HideUI()
	{
		HideUI(null);
	}

	/// <summary>
	/// Deactivates every entry except skip, which lets Pause keep GameMenu visible. For gyro
	/// players the gyro brake is hidden here as well.
	/// </summary>
	public void HideUI(GameObject skip)
	{
		foreach (GameObject ui in UI)
		{
			if (ui != null && ui != skip)
			{
				ui.SetActive(false);
			}
		}

		if (Singletone<PlayerData>.Instance.ControlType == ControlType.gyro)
        {
			BreakGyro.SetActive(false);
		}

		SingletonePrefab<TricksNotificationController>.Instance.SetActiveUI(false);
	}
	
	/// <summary>
	/// Turns on every entry, then applies the gyro layout on top, so gyro players lose the tilt
	/// buttons and BreakButton again.
	/// </summary>
	public void ShowUI()
	{
		foreach (GameObject ui in UI)
		{
			if (ui!=null)
			{
				ui.SetActive(true);
			}
		}

		if (Singletone<PlayerData>.Instance.ControlType == ControlType.gyro)
        {
            HideLeftRight();

			ShowGyroBreak();
		}

		// The screenshot button belongs to the death state, so it is hidden again while the rider
		// is alive.
		if (!Singletone<GamePlayController>.Instance.IsDead)
        {
			ScreenShotButton.SetActive(false);
		}

		SingletonePrefab<TricksNotificationController>.Instance.SetActiveUI(true);
	}
	
	public void ShowGyroBreak()
	{
		BreakButton.SetActive(false);

		BreakGyro.SetActive(true);
	}

	/// <summary>
	/// OnBorn uses this together with ShowLeftRight in tutorial mode, where the normal HUD is
	/// hidden and only the driving controls are shown.
	/// </summary>
	public void ShowGoBreak()
	{
		Go.SetActive(true);

        BreakButton.SetActive(true);
	}

	public void HideGoBreak()
	{
		Go.SetActive(false);

		BreakButton.SetActive(false);
	}
	
	public void ShowLeftRight()
	{
		LeftTilt.SetActive(true);
		
		RightTilt.SetActive(true);
	}

	public void HideLeftRight()
	{
		LeftTilt.SetActive(false);
		
		RightTilt.SetActive(false);
	}
	
	public void PlayClickSound()
	{
		ESoundManager.PlaySound(GameConfig.CLICK_SOUND);
	}
	
	/// <summary>
	/// Marks the race as started on the gameplay controller and pulls the helmet button back.
	/// </summary>
	public void StartRace()
	{
		InfoLabel.ShowLabelWhite("go");
		
		Singletone<GamePlayController>.Instance.IsRaceStarted = true;
		
		HideHelmetButton();
    }
	
	public void RestartTrack()
	{
		Debug.Log("+++ RestartTrack");
		
		Singletone<GamePlayController>.Instance.RestartLevelGlobal();
	}

	/// <summary>
	/// Restarts level imidiately without question.
	/// </summary>
	public void RestartLevelImmediate()
	{
		Debug.Log("+++ RestartLevelImmediate");

		Singletone<GamePlayController>.Instance.RestartLevel();
		// The flag is set after RestartLevel has returned.
		Singletone<GamePlayController>.Instance.WasQuickRestart = true;
	}

	public void RestartLevel()
	{
		Debug.Log("+++ RestartLevel");
		
		// Does nothing while the rider is dead. RestartLevelImmediate has no such check and also
		// sets WasQuickRestart.
		if (Singletone<GamePlayController>.Instance.IsDead)
		{
			return;
		}
		
		Singletone<GamePlayController>.Instance.RestartLevel();
	}
	
	/// <summary>
	/// Adds a new BlurEffect on every call, while HideBlur destroys only the one GetComponent
	/// finds. Each ShowBlur needs its own HideBlur before the camera is left unblurred.
	/// </summary>
	public void ShowBlur()
	{
		var blur = Camera.main.gameObject.AddComponent<BlurEffect>();
		blur.blurShader = Shader.Find("Hidden/BlurEffectConeTap");

		blur.enabled = true;
	}

	public void HideBlur()
	{
		Destroy(Camera.main.gameObject.GetComponent<BlurEffect>());
	}
	
	/// <summary>
	/// Undoes Pause step by step: time scale, paused flag, menu fade and animation, blur, and
	/// replay recording.
	/// </summary>
	public void Play()
	{
		Debug.Log("+++ GameUIController Play");
		
		TimeManager.SetTimeScale(1, false);
		
		_IsPaused = false;
		
		MenuFader.FadeOut();

        SingletonePrefab<TricksNotificationController>.Instance.SetActiveUI(true);
		
		Singletone<AnimationManager>.Instance.PlayAnimationForwardAnyway(Menu, "GameMenuFadeOut");
		
		HideBlur();
		
		Singletone<ST_ReplayController>.Instance.ResumeRecording();

        if (Singletone<PlayerData>.Instance.ControlType == ControlType.gyro)
        {
            // Runs UpdateGyroUI by name 0.1 seconds later, so the string must keep matching the
            // method name.
            Invoke("UpdateGyroUI", 0.1f);
        }

        if (Singletone<GamePlayController>.Instance.IsSingleRace)
        {
            Singletone<BikeCheckUIController>.Instance.EnableUI(true);
        }
    }

    private void UpdateGyroUI()
    {
        // Checks the control type again, because the call comes later through Invoke.
        if (Singletone<PlayerData>.Instance.ControlType == ControlType.gyro)
        {
            HideLeftRight();

            ShowGyroBreak();
        }
    }
	
	/// <summary>
	/// Popup callback. Result 1 leaves to the main menu. Any other result restores the HUD and
	/// resumes through Play.
	/// </summary>
	void GiveUpAction(int action)
    {
        if (action == 1)
        {
            GoMainMenu();
        }
        else
        {
            ShowUI();

            Play();
        }
    }

    public void NetworkGiveUpPopUp()
    {
        Singletone<PopUpController>.Instance.ShowPopUp(PopUp.multiplayer_give_up, GiveUpAction);
    }

	public void GoMainMenu()
	{
        Debug.Log("+++ GoMainMenu");

		// Restores normal time scale before leaving. This matters after the no-efforts popup has
		// set it to 0.
		TimeManager.SetTimeScale(1, true);

        // A network race quits through the multiplayer controller and flags
        // UserReturnedToMultiplayer. Other races load the map scene directly.
        if (Singletone<GamePlayController>.Instance.IsNetworkRace)
        {
            Singletone<PlayerData>.Instance.UserReturnedToMultiplayer = true;

            Singletone<GamePlayController>.Instance.MultiplayerController.Quit();
        }
        else
        {
            LevelLoader.instance.LoadLevel(Scene.Map);
        }
	}

    public void GoSofa()
    {
        Debug.Log("+++ GoSofa");

        TimeManager.SetTimeScale(1, true);

        LevelLoader.instance.LoadLevel(Scene.Garage);
    }

    /// <summary>
    /// Loads the same scene as GoSofa, but first sets UserReturnedToChooseBike.
    /// </summary>
    public void GoGarage()
    {
        Debug.Log("+++ GoGarage");

        TimeManager.SetTimeScale(1, true);

        Singletone<PlayerData>.Instance.UserReturnedToChooseBike = true;

        LevelLoader.instance.LoadLevel(Scene.Garage);
    }
	
	/// <summary>
	/// Starts the ad half a second later through Invoke by method name. Network races and other
	/// races go to different handlers.
	/// </summary>
	public void AdsButtonClick()
	{
        if (Singletone<GamePlayController>.Instance.IsNetworkRace)
        {
            Invoke("MultiplayerMenuAdButtonClick", 0.5f);
        }
        else
        {
            Invoke("SinglePlayerMenuAdButtonAction", 0.5f);
        }
    }

    private void SinglePlayerMenuAdButtonAction()
    {
        // Daily mode pays through VideoCallback_DailyEnd. Otherwise the placement depends on
        // whether gameReward is 1, and VideoCallback_End pays the multiplied cash.
        if (Singletone<GamePlayController>.Instance.IsDailyMode)
        {
            Debug.Log("+++ ShowEndAd DailyMode");
            Adunion4Unity.Instance.ShowVideoAd("20");

            AdVedioCallBack.Instance.SetCallback(VideoCallback_DailyEnd);
        }
        else
        {
            if (Adunion4Unity.gameReward == 1)
            {
                Adunion4Unity.Instance.ShowVideoAd("20");
            }
            else
            {
                Adunion4Unity.Instance.ShowVideoAd("21");
            }
            AdVedioCallBack.Instance.SetCallback(VideoCallback_End);

        }
    }

    private void MultiplayerMenuAdButtonClick()
    {
        // Logs the view with the session counter, then requests a rewarded video worth one
        // multiplayer effort.
        ST_AnalyticManager.SendEvent("AdView", "MultiplayerInGame", Singletone<PlayerData>.Instance.SessionCounter.ToString());
        
        ST_AdMediationController.Instance.StartVideoAd(new AdRewardTemplate(AdRewardType.multiplayer_efforts, 1), "MultiplayerInGame");
    }
	
	void ShowDailyWinScreen()
	{
		DailyWinScreen.SetActive(true);

		DailyWinScreen.GetComponent<DailyWinScreen>().BeginAction();
	}

    void ShowMultiplayerWinScreen()
    {
        // Activates the screen before fetching its component, then lets the multiplayer controller
        // fill in the values.
        MultiplayerWinScreen.SetActive(true);

        MultiplayerWinScreen mws = MultiplayerWinScreen.GetComponent<MultiplayerWinScreen>();

        Singletone<GamePlayController>.Instance.MultiplayerController.FillUpWinScreen(mws);
    }

    void ShowSingleWinScreen()
    {
        WinScreen.SetActive(true);

        WinScreen.GetComponent<NewWinScreen>().SetAllValues();

        // The rating prompt appears 2.5 seconds after the win screen.
        Invoke("RateUs", 2.5f);

        Singletone<GamePlayController>.Instance.SentMoneyStateAnalytic();

        // After a win, death screenshots no longer open the screenshot panel through this
        // controller.
        Singletone<ScreenShotMaker>.Instance.OnScreenshotReady -= OnScreenShotMaker;
    }
	
	public void Pause()
	{
		Debug.Log("+++ Pause");
        Adunion4Unity.Instance.ShowFullScreenAd("11");
        _IsPaused = true;
		
		TimeManager.SetTimeScale(1, false);
		
		GameMenu.SetActive(true);

        SingletonePrefab<TricksNotificationController>.Instance.SetActiveUI(false);

		Singletone<AnimationManager>.Instance.PlayAnimationForwardAnyway(Menu);
		
		MenuFader.FadeIn();
		
		ShowBlur();

		// GameMenu is passed as skip, so HideUI does not deactivate the menu that was just turned
		// on.
		HideUI(GameMenu);
		
		// Recording stays paused until Play resumes it.
		Singletone<ST_ReplayController>.Instance.PauseRecording();

        if (Singletone<GamePlayController>.Instance.IsSingleRace)
        {
            Singletone<BikeCheckUIController>.Instance.EnableUI(false);
        }
    }
	
	public void FinishRace()
	{
		TimeManager.SetTimeScale(1, true);
		
		HideUI();
		
		ShowBlur();
		
		MenuFader.FadeIn();

		// The checks run in order, so a race flagged as both daily and network shows the daily
		// screen.
		if (Singletone<GamePlayController>.Instance.IsDailyMode)
		{
			ShowDailyWinScreen();
		}
        else if (Singletone<GamePlayController>.Instance.IsNetworkRace)
        {
            ShowMultiplayerWinScreen();
        }
		else
		{
			ShowSingleWinScreen();
		}
	}

	#region Tilts
	
	/// <summary>
	/// Each method raises one event and keeps no state. Press and release must both come from the
	/// caller.
	/// </summary>
	public void TitlLeft()
	{
		OnTiltLeftPress();
	}
	
	public void TitlLeftReleace()
	{
		OnTiltLeftRelease();
	}
	
	public void TitRight()
	{
		OnTiltRightPress();
	}
	
	public void TitRightReleace()
	{
		OnTiltRightRelease();
	}

	#endregion

	public void WatchReplay()
	{
		// The first use asks through a popup. Accepting only stores RePlayState, so sharing
		// happens on the next WatchReplay call.
		if (!Singletone<PlayerData>.Instance.RePlayState)
		{
			Singletone<PopUpController>.Instance.ShowPopUp(PopUp.everyplay_warning, EveryPlayPopUpHandler);
		}
		else
		{
			Singletone<ST_ReplayController>.Instance.ShareNewVideo();
		}
	}
	
	void RateUs()
	{
		this.WinScreen.GetComponent<NewWinScreen>().RateIt();
	}
	
	void EveryPlayPopUpHandler(int actionType)
	{
		if (actionType == (int)PopUpCallbackInfo.Accept)
		{
			Singletone<PlayerData>.Instance.RePlayState = true;
		}
	}

    /// <summary>
    /// Acts only in daily mode. Example: with 1 effort left, a restart decrements it to 0 and both
    /// texts show 0. Because 0 is below 1, the method calls RemainProgress, raises
    /// DailyChallengeCurrentProgressCounter and opens the no-efforts popup.
    /// </summary>
    private void UpdateChallengeEffortsIndicators(bool isFirst = false)
    {
        if (Singletone<GamePlayController>.Instance.IsDailyMode)
        {
            NormalReset.SetActive(false);

            EffortsIndicator.SetActive(true);

            InGameEffortsIndicator.SetActive(true);

            TimerPanel.SetActive(false);

            if (!isFirst)
            {
                Singletone<DailyChallengeController>.Instance.DecrementEfforts();
            }

            int efforts = Singletone<DailyChallengeController>.Instance.GetEfforts();

            EffortsText.text = efforts.ToString();

            InGameEffortsText.text = efforts.ToString();

            if (efforts < 1)
            {
                Singletone<DailyChallengeController>.Instance.RemainProgress();

                Singletone<PlayerData>.Instance.DailyChallengeCurrentProgressCounter++; 

                CreatePopUpNoEfforts();
            }
        }
    }

    private void UpdateMultiplayerEffortsIndicators()
    {
        if (Singletone<GamePlayController>.Instance.IsNetworkRace)
        {
            MultiplayerEffortsText.text = Singletone<PlayerData>.Instance.CurrentMultiplayerEfforts.ToString();
        }
    }

	#region Breaks & Gas


	/// <summary>
	/// Gas and Break work like the tilt pair, and OnBorn calls both release methods.
	/// </summary>
	public void Gas()
	{
		OnGoPress();
	}

	public void ReelaseGas()
	{
        OnGoRelease();
	}
	
	public void Break()
	{
        OnStopPress();
	}
	
	public void ReelaseBreak()
	{
        OnStopRelease();
    }
	
	#endregion
	
	#region Helmet & Camera
	
	public void UseHelmetClick()
	{
		Singletone<GamePlayController>.Instance.OnUseHelmet();
	}
	
	public void ShowHelmetButton()
	{
        Debug.Log("+++ ShowHelmetButton");

	    // Hides the video icon on every call, before the early returns.
	    Adunion4Unity.Instance.HiddenVideoIcon();
		if (!IsHelmetHideed)
		{
			return;
		} 
		
		// The helmet button is never shown in daily or tutorial mode.
		if (Singletone<GamePlayController>.Instance.IsDailyMode || Singletone<GamePlayController>.Instance.IsTutorialMode)
		{
			return;
		}
		
		HelmetButton.gameObject.SetActive(true);
		
		// Refreshes the shown helmet count before the show animation plays.
		HelmetButton.GetComponentInChildren<HelmentCountDsiplay>().UpdateCount();
		
		IsHelmetHideed = false;
		
		Singletone<AnimationManager>.Instance.PlayAnimationForwardAnyway(Helmet);
	}
	
	public void HideHelmetButton()
	{
		if (IsHelmetHideed)
		{
			return;
		}
		
		IsHelmetHideed = true;
		
		// Only plays the animation backward. The button's GameObject stays active.
		Singletone<AnimationManager>.Instance.PlayAnimationBackwardAnyway(Helmet);
	}

	#endregion
	
	/// <summary>
	/// Counts screenshots for the life of this controller and is sent as the analytics value.
	/// </summary>
	private int ScreenShotCounter;
	
	public void MakeScreenShot()
	{
		Debug.Log("+++ MakeScreenShot");
		
		// Takes the death panel and its button off screen before the capture is requested. The
		// image arrives later in OnScreenShotMaker.
		DiePanel.SetActive(false);
		
		ScreenShotButton.SetActive(false);
		
		ScreenShotCounter++;
		ST_AnalyticManager.SendEvent("Screenshots", Application.loadedLevelName, ScreenShotCounter.ToString());
		
		Singletone<ScreenShotMaker>.Instance.GetScreenshot(false);
	
	}
	
	/// <summary>
	/// Set by OnScreenShotMaker and read by SaveToGalleryButtonClick.
	/// </summary>
	Texture2D Screenshot;
	
	public void SaveToGalleryButtonClick()
	{
		Debug.Log("+++ SaveToGalleryButtonClick");
		
		UM_Camera.instance.SaveImageToGalalry(Screenshot);
		
		// The success message is shown right after the save call, without checking any result.
		AndroidMessage.Create("Success", "Screenshot successfully saved to Gallery");
	}
	
	public void ScreenshotBackPanelClick()
	{
		
		// Closing the panel also removes the blur and restarts immediately, which sets
		// WasQuickRestart.
		SetScreenshotPanelAnimation(false);
		
		HideBlur();

        RestartLevelImmediate();
	}
	
	private void SetScreenshotPanelAnimation(bool visible)
	{
		ScreenshotPanel.GetComponent<Animator>().SetBool("Visible", visible);
	}
	
	/// <summary>
	/// Holds the last win capture, which is passed to the chosen share call.
	/// </summary>
	Texture2D WinScreenshot;
	
	/// <summary>
	/// Each share button waits half a second before calling its Go method. That method stores the
	/// network in social_type and requests a win screenshot, which OnWinScreenShotMaker then
	/// shares.
	/// </summary>
	public void ShareFacebookWinScreenButtonClick()
	{
		Invoke("GoFacebookWinScreen", 0.5f);
	}
	
	public void ShareTwitterWinScreenButtonClick()
	{
		Invoke("GoTwitterWinScreen", 0.5f);
	}	
	
	public void ShareGooglePlusWinScreenButtonClick()
	{
		Invoke("GoGooglePlusWinScreen", 0.5f);
	}	
	
	public void ShareInstagramWinScreenButtonClick()
	{
		Invoke("GoInstagramWinScreen", 0.5f);
	}	
	
	
	public void ShareFacebookButtonClick()
	{
		Debug.Log("+++ ShareFacebookButtonClick");	
	}
	
	public void ShareTwitterButtonClick()
	{
		Debug.Log("+++ ShareTwitterButtonClick");	
	}	
	
	
	public void ShareGooglePlusButtonClick()
	{
		Debug.Log("+++ ShareGooglePlusButtonClick");	
	}	
	
	
	public void ShareInstagramButtonClick()
	{
		Debug.Log("+++ ShareInstagramButtonClick");	
	}
	
	void GoFacebookWinScreen()
	{
		Debug.Log("+++ GoFacebookWinScreen");
		social_type = share_type.FACEBOOK;
		Singletone<ScreenShotMaker>.Instance.GetScreenshot(true);
	}
	
	void GoTwitterWinScreen()
	{
		Debug.Log("+++ GoTwitterWinScreen");
		social_type = share_type.TWITTER;
		Singletone<ScreenShotMaker>.Instance.GetScreenshot(true);
	}

	
	void GoGooglePlusWinScreen()
	{
		Debug.Log("+++ GoGooglePlusWinScreen");
		social_type = share_type.GPLUS;
		Singletone<ScreenShotMaker>.Instance.GetScreenshot(true);
	}	
	
	void GoInstagramWinScreen()
	{
		Debug.Log("+++ GoInstagramWinScreen");
		social_type = share_type.INSTA;
		Singletone<ScreenShotMaker>.Instance.GetScreenshot(true);
	}	

    #region DAILY CHALLENGE

    private void CreatePopUpNoEfforts()
    {
        // Sets CloseByAnyClick to false on the template so the popup needs a button. The first
        // button shows the coin price to restore efforts.
        PopUpTemplate tpl = PopUpConfig.instance.GetPopUpTemplate(PopUp.no_efforts_left);

        tpl.CloseByAnyClick = false;

        tpl.Buttons[0].AdditiveText = DailyChallengeConfig.Instance.GetCurrentDailyChallengeTpl.CoinsToRestore.ToString();

        Singletone<PopUpController>.Instance.ShowPopUp(tpl, HandlePopUpDailyNoEfforts);

        // Game time stays frozen until one of the handler paths sets the scale back to 1.
        TimeManager.SetTimeScale(0, true);
    }

    private void HandlePopUpDailyNoEfforts(int result)
    {
        string adType = string.Empty;

        // Result -1 exits to the garage, 0 plays a video and 1 pays coins. A failed purchase
        // leaves adType empty for analytics.
        switch (result)
        {
            case -1:
                adType = "Exit";

                TimeManager.SetTimeScale(1, true);

                Singletone<PopUpController>.Instance.DismissPopUp();

                GoSofa();

                break;
            case 0:
                Debug.Log("+++ HandlePopupDailyNoEfforts");
                // Subscribed before starting so that a mediation ad closing also reaches
                // RestartAfterAd. The fallback ad reports through AdVedioCallBack, which is set to
                // the same handler.
                ST_AdMediationController.AdClosed += RestartAfterAd;

                adType = "Advertise";

                ST_AnalyticManager.SendEvent("AdView", "DailyEffortsRestore", Singletone<PlayerData>.Instance.SessionCounter.ToString());
                if (ST_AdMediationController.Instance.IsVideoReady)
                    ST_AdMediationController.Instance.StartVideoAd(new AdRewardTemplate(AdRewardType.challenge_efforts, 1), "DailyChallengeEfforts");
                else
                    Adunion4Unity.Instance.ShowVideoAd("25");

                AdVedioCallBack.Instance.SetCallback(RestartAfterAd);
                break;
            case 1:

                // When the purchase returns false, the popup is shown again after the store hides,
                // through HandleActionStoreHide.
                if (!Singletone<MoneyController>.Instance.PurchaseDailyChalangeRefil(DailyChallengeConfig.Instance.GetCurrentDailyChallengeTpl))
                {
                    StoreUIController.ActionStoreHide += HandleActionStoreHide;
                }
                else
                {
                    adType = "Coins";

                    Singletone<DailyChallengeController>.Instance.RestoreEfforts();

                    TimeManager.SetTimeScale(1, true);

                    LevelLoader.instance.LoadDailyTrack();
                }

                // The popup is dismissed whether or not the purchase succeeded.
                Singletone<PopUpController>.Instance.DismissPopUp();
                break;
        }

        ST_AnalyticManager.SendEvent("DailyChallenge " + Singletone<PlayerData>.Instance.DailyChallengeProgress, "Restart " + Singletone<PlayerData>.Instance.DailyChallengeCurrentProgressCounter, adType);

        Dictionary<string, object> parameters = new Dictionary<string, object>
        {
            { "Number", Singletone<PlayerData>.Instance.DailyChallengeProgress },
            { "Type", adType }
        }; ;

        ST_AnalyticManager.SendEvent(EventName.DailyChalangeRestore, parameters);
    }

    private void HandleActionStoreHide()
    {
        // Unsubscribes first, so each store close reopens the popup only once.
        StoreUIController.ActionStoreHide -= HandleActionStoreHide;

        CreatePopUpNoEfforts();
    }

    private void RestartAfterAd()
    {
        // Unsubscribes itself, then reloads the daily track only if an effort was actually
        // restored. Otherwise the popup and frozen time stay as they are.
        ST_AdMediationController.AdClosed -= RestartAfterAd;

        if (Singletone<DailyChallengeController>.Instance.GetEfforts() > 0)
        {
            Singletone<PopUpController>.Instance.DismissPopUp();

            TimeManager.SetTimeScale(1, true);

            LevelLoader.instance.LoadDailyTrack();
        }
    }

    #endregion

    #region BLOCK UNLOCK LOGIC

    /// <summary>
    /// Holds the unlocked block between the unlock event and the popup answer.
    /// </summary>
    private TrackBlockTemplate NewUnlockedBlock;

    private void HandleBlockUnlockedAction(TrackBlockTemplate block)
    {
        Debug.Log("HandleBlockUnlockedAction");

        NewUnlockedBlock = block;

        Singletone<PopUpController>.Instance.ShowPopUp(PopUp.next_block_unlocked, OnBlockUnlockedResult);
    }

    private void OnBlockUnlockedResult(int buttonId)
    {
        // Result -1 loads the track just before the block's first track. For example,
        // FirstTrackIndex 10 loads track 9. Other results do nothing.
        if (buttonId == -1)
        {
            TrackTemplate tpl = TracksConfig.Instance.GetTrackTemplate(NewUnlockedBlock.FirstTrackIndex - 1);

            LevelLoader.instance.LoadTrack(tpl);
        }
    }

    #endregion


    void OnScreenShotMaker(Texture2D img)
	{
		ShowBlur();
		
		Screenshot = img;
		
		// The sprite covers the whole image, with its pivot at the centre.
		Sprite sprite = Sprite.Create(img, new Rect(0, 0, img.width, img.height), new Vector2(0.5f, 0.5f));
		
		// H is the screen height divided by its width. On a 1920x1080 screen H is 0.5625, so a
		// rect width of 400 gets a height of 225 and the preview keeps the screen's shape.
		float H = (float)Screen.height / (float)Screen.width;
		
		UIHightDependence hightDependence = ScreenshotImage.gameObject.GetComponent<UIHightDependence>();
		
		hightDependence.InitialRect = new Rect(hightDependence.InitialRect.x, hightDependence.InitialRect.y, hightDependence.InitialRect.width, hightDependence.InitialRect.width*H);
		
		ScreenshotPanel.SetActive(true);
		
		SetScreenshotPanelAnimation(true);
		
		ScreenshotImage.sprite = sprite;
        // Time stays frozen while the panel is open. ScreenshotBackPanelClick continues by
        // restarting.
        TimeManager.SetTimeScale(0, true);
    }
	

	private enum share_type
	{
		FACEBOOK,
		TWITTER,
		INSTA,
		GPLUS
	}
	
	/// <summary>
	/// Set by the Go methods before the capture request and read when the screenshot arrives.
	/// </summary>
	share_type social_type;
	void OnWinScreenShotMaker(Texture2D img)
	{
		// Removes itself on the first call, so the Awake subscription shares only one win
		// screenshot.
		Singletone<ScreenShotMaker>.Instance.OnWinScreenshotReady -= OnWinScreenShotMaker;
		
		WinScreenshot = img;
		
		switch (social_type)
		{
		case share_type.FACEBOOK:
			new WS_SocialAction( WS_SocialType.Facebook, WS_SocialActionType.WinScreen).Send();
			UM_ShareUtility.FacebookShare(string.Empty, WinScreenshot);
			break;
		case share_type.TWITTER:
			new WS_SocialAction( WS_SocialType.Twitter, WS_SocialActionType.WinScreen).Send();
			UM_ShareUtility.TwitterShare ("@StickmanTrials #StickmanTrials", WinScreenshot);
			break;
		case share_type.INSTA:
			new WS_SocialAction( WS_SocialType.Instagram, WS_SocialActionType.WinScreen).Send();
			UM_ShareUtility.InstagramShare(WinScreenshot);
			break;
		case share_type.GPLUS:
			new WS_SocialAction( WS_SocialType.Googleplus, WS_SocialActionType.WinScreen).Send();
			AndroidSocialGate.StartShareIntent("Stickman Trials", "", WinScreenshot, "apps.plus");
			break;
		}
	}
	
	/// <summary>
	/// Plays the panel and both gradients forward. HideDieUI plays the gradients backward.
	/// </summary>
	private void OnDie()
	{
		HideUI();
		
		DiePanel.SetActive(true);
		
		ScreenShotButton.SetActive(true);
		
		Singletone<AnimationManager>.Instance.PlayAnimationForwardAnyway(DiePanelAnim);
		
		Singletone<AnimationManager>.Instance.PlayAnimationForwardAnyway(UpGradient);
		
		Singletone<AnimationManager>.Instance.PlayAnimationForwardAnyway(DownGradient);
	}
	
	private void OnBorn()
	{
		// Tutorial mode hides the helmet and the full HUD and shows only the go, brake and tilt
		// buttons.
		if (!Singletone<GamePlayController>.Instance.IsTutorialMode)
		{
			ShowUI();
		}
        else
        {
            Helmet.SetActive(false);
			
			HideUI();
			
			ShowGoBreak();

			ShowLeftRight();
		}
		
		HideDieUI();
		
		// Raises every release event so listeners drop any press held at the time of death.
		ReelaseGas();
		
		ReelaseBreak();
		
		TitRightReleace();
		
		TitlLeftReleace();
		
		// Sets Normal on each active child Animator.
		Animator[] animators = GetComponentsInChildren<Animator>();
		if (animators!=null)
		{
			foreach (Animator animator in animators)
			{
				animator.SetBool("Normal", true);
			}
		}

        // Runs last, so in daily mode the effort spent on this restart can open the no-efforts
        // popup over the rebuilt HUD.
        UpdateChallengeEffortsIndicators();
    }
	
	public void HideDieUI()
	{
		DiePanel.SetActive(false);
		
		ScreenShotButton.SetActive(false);
	
		Singletone<AnimationManager>.Instance.PlayAnimationBackwardAnyway(UpGradient);
		
		Singletone<AnimationManager>.Instance.PlayAnimationBackwardAnyway(DownGradient);
	}

    #region Monobehaviour

    void OnDestroy()
    {
        // These static events outlive the controller, so their handlers are removed here. The last
        // two are removed in case a scene unload interrupts an ad or store flow.
        UnlockController.ActionBlockUnlocked -= HandleBlockUnlockedAction;

        ST_AdMediationController.AdClosed -= RestartAfterAd;

        StoreUIController.ActionStoreHide -= HandleActionStoreHide;
    }

    #endregion 

   
    public void VideoCallback_End()
    {
        // Hides the win screen's ad button and label before paying.
        Singletone<NewWinScreen>.Instance.Advertising.SetActive(false);

        Singletone<NewWinScreen>.Instance.AdvertisingLabel.SetActive(false);

        int cash = Singletone<GamePlayController>.Instance.Stats.EarnedCash;

        // Pays EarnedCash times gameReward. For example, 150 cash with gameReward 2 adds 300, and
        // the toast shows 300.
        Singletone<MoneyController>.Instance.AddMoney(cash * Adunion4Unity.gameReward, ST_MoneyRewardType.AdvertisingReward);

        Adunion4Unity.Instance.Toast("Congratulation ! Get extra reward:" + (cash * Adunion4Unity.gameReward));
    }

    public void VideoCallback_DailyEnd()
    {
        Singletone<DailyWinScreen>.Instance.Advertising.SetActive(false);

        Singletone<DailyWinScreen>.Instance.AdvertisingLabel.SetActive(false);

        // The daily reward is a fixed 300, whatever cash was earned.
        Singletone<MoneyController>.Instance.AddMoney(300, ST_MoneyRewardType.AdvertisingReward);

        Adunion4Unity.Instance.Toast("Congratulation ! Get extra reward:300");
    }

   
}
