/*
 * Drives the garage hub scene: which screen is shown lives in PlayerData.GarageState, and each
 * move between the sofa, bike, upgrade and outfit views plays a camera animation and switches
 * panels, the back button and the camera blur. Awake resets time scale, clears the multiplayer
 * flag and subscribes to store, multiplayer and garage-state events, which OnDestroy removes
 * again. Start picks the opening screen from PlayerData return flags and, on the first garage load
 * of the run, schedules service start-up two seconds later. ButtonBackClick is the single back
 * handler: it checks the open store, a multiplayer return, the lottery and settings before the
 * current garage state. Store and multiplayer show/hide events from other controllers hide or
 * restore the UI that belongs to the current state.
 */
using System.Collections.Generic;
using UnityEngine;

public class GarageUIController : Singletone<GarageUIController>
{
    /// <summary>
    /// Cached in Awake and used as the target of every camera animation; the blur helpers look up
    /// Camera.main themselves.
    /// </summary>
    private Camera MainCamera;

    public WelcomePanelUI WelcomePanel;
    public TopPanelController TopPanel;
    public ButtonBackMenuController ButtonBack;

    /// <summary>
    /// Guard the Show/Hide pairs against repeated calls and let ButtonBackClick close these
    /// overlays before it touches GarageState.
    /// </summary>
    private bool SettingsOnScreen;
    private bool LotteryOnScreen;

    /// <summary>
    /// Set by GoGarageFromMultiplayer; back from bike choice then returns to multiplayer, and
    /// ActionMultiplayerHide leaves GarageState alone. isMultiplayerOnScren follows the multiplayer
    /// show/hide events and makes ActionStoreHide stop early.
    /// </summary>
    private bool IsFromMultiplayer;
    private bool isMultiplayerOnScren;

    /// <summary>
    /// Back from the customization screen only leaves it while this is set; both ways into the
    /// outfit screen set it.
    /// </summary>
    private bool InOutfitFromWelcome;

    /// <summary>
    /// Static, so it survives reloads of the garage scene and the delayed service start-up is
    /// scheduled once per run.
    /// </summary>
    private static bool IsFirstGarageSceneLaunch = true;

    /// <summary>
    /// Animation names passed to AnimationManager with the main camera; each pair moves between two
    /// views and back.
    /// </summary>
    private string CameraAnimationToSofaFromBike = "CameraAnimationToSofaFromBike";
    private string CameraAnimationToBikeFromSofa = "CameraAnimationToBikeFromSofa";

    private string CameraAnimationToUpgradeFromGarage = "CameraAnimationToUpgradeFromGarage";
    private string CameraAnimationToGarageFromUpgrade = "CameraAnimationToGarageFromUpgrade";


    private string CameraAnimationToOutfitFromSofa = "CameraAnimationToOutfitFromSofa";
    private string CameraAnimationToSofaFromOutfit = "CameraAnimationToSofaFromOutfit";

    #region MonoBehaviour Callback
    private void Awake()
    {
        // Invoke counts scaled game time, so a time scale of 0 left by an earlier scene would stop
        // the delayed start-up in Start from ever firing.
        Time.timeScale = 1;
		PlayerData.Instance.MultiplayerGame = false;
        MainCamera = Camera.main;
        AddEvents();
    }

    private void Start()
    {
        // The return flags are checked in this order and only the one acted on is cleared; if
        // several were set, the later ones stay set.
        if (PlayerData.Instance.UserReturnedToMultiplayer)
        {
            PlayerData.Instance.UserReturnedToMultiplayer = false;
            PlayerData.Instance.GarageState = GarageStates.SofaScreen;

            // Both return paths turn the blur off and hide the welcome panel before opening their
            // target screen.
            GarageBlurOff();
            WelcomePanel.HidePanel();
            MultiplayerUIController.Instance.SetSection(MultiplayerSections.Duels);
            MultiplayerUIController.Instance.ShowMultiplayer();
        }
        else if (PlayerData.Instance.UserReturnedToChooseBike)
        {
            PlayerData.Instance.UserReturnedToChooseBike = false;
            WelcomePanel.HidePanel();
            GarageBlurOff();
            
			// Only the plain welcome branch plays no animation, so each return path moves the
			// camera away from the sofa view itself.
			AnimationManager.Instance.PlayAnimationForward(MainCamera.gameObject, CameraAnimationToBikeFromSofa);
            PlayerData.Instance.GarageState = GarageStates.ChooseBikeScreen;
            ChooseBikeController.Instance.ShowChooseBikeUI();
        }
		else if (PlayerData.Instance.UserReturnedToUpgrades)
        {
            PlayerData.Instance.UserReturnedToUpgrades = false;
            WelcomePanel.HidePanel();
            GarageBlurOff();

            AnimationManager.Instance.PlayAnimationForward(MainCamera.gameObject, CameraAnimationToUpgradeFromGarage);
            // Set before the UI is shown so that back from here goes through the
            // BikeUpgradesScreen case.
            PlayerData.Instance.GarageState = GarageStates.BikeUpgradesScreen;
            ChooseBikeController.Instance.HideChooseBikeUI();
            UpgradesUIController.Instance.Show();
            ButtonBack.ShowBackButton();
        }
        else
        {
            PlayerData.Instance.GarageState = GarageStates.SofaScreen;
            WelcomePanel.ShowPanel();

            // The hub screen-open event is sent only when no return flag was set.
            Dictionary<string, object> args = new Dictionary<string, object>();
            args.Add("Screen", "HUB");
            ST_AnalyticManager.SendEvent(EventName.ScreenOpen, args);
        }

        if (IsFirstGarageSceneLaunch)
        {
            // Two seconds of game time after the scene starts; the flag is cleared at once so
            // later loads skip this.
            Invoke("DelayedServicesInitialization", 2f);
            IsFirstGarageSceneLaunch = false;
        }

    }

    private void OnDestroy()
    {
        // The store and multiplayer events are static, so without removal they would keep calling
        // this controller after the scene is unloaded.
        DestoyEvents();
    }
    #endregion
    
    #region Privates
    private void AddEvents()
    {
        StoreUIController.ActionStoreHide += ActionStoreHide;
        StoreUIController.ActionStoreShow += ActionStoreShow;

        MultiplayerUIController.ActionMultipleyerShow += ActionMultiplayerShow;
        MultiplayerUIController.ActionMultiplayerHide += ActionMultiplayerHide;

		PlayerData.Instance.GarageStateChanged += GarageStateChangedHandle;
    }

    private void DestoyEvents()
    {
        StoreUIController.ActionStoreHide -= ActionStoreHide;
        StoreUIController.ActionStoreShow -= ActionStoreShow;

        MultiplayerUIController.ActionMultipleyerShow -= ActionMultiplayerShow;   
        MultiplayerUIController.ActionMultiplayerHide -= ActionMultiplayerHide;

		// PlayerData may be gone during teardown; only then is its handler left alone.
		if (PlayerData.HasInstance)
		{
        	PlayerData.Instance.GarageStateChanged -= GarageStateChangedHandle;
		}
    }
    
    private void DelayedServicesInitialization()
    {
        Debug.Log("+++ DelayedServicesInitialization");

        // The coin icon is shown only when the daily bonus flag is false; the services below start
        // in every case.
        if (!DailyBonusController.dailyBonsuaTime)
        {
            Adunion4Unity.Instance.ShowCoinIcon(100, 20);
        }
        ST_WebServerManager.Instance.Init();
        ST_GameServiceManager.Instance.Connect();
        ST_BillingManager.Instance.Init();
        ST_Facebook.Instance.Init();
        ST_AnalyticManager.Instance.Init();
        ST_AdMediationController.Instance.Initialize();
    }
    #endregion
    
    #region Publics
    public bool IsSettingsOnScreen { get { return this.SettingsOnScreen; } }

    public void PlayClickSound()
    {
        ESoundManager.PlaySound(GameConfig.CLICK_SOUND);
    }

    /// <summary>
    /// A result of -1 starts Facebook login; any other result does nothing.
    /// </summary>
    private void HandleMopedkaPopUp(int res)
    {
        if (res == -1)
        {
            ST_Facebook.Instance.LogIn();
        }
    }

    private void GarageStateChangedHandle()
    {
        // Runs on every garage state change; the popup shows once per failed purchase, because the
        // flag is cleared right after showing it, and only while that bike is locked.
        if (!UnlockController.Instance.IsBikeUnlocked("burrito") && PlayerData.Instance.WasUnsuccessfulPurchase)
        {
            PopUpController.Instance.ShowPopUp(PopUp.mopedka_fb, HandleMopedkaPopUp);
            PlayerData.Instance.WasUnsuccessfulPurchase = false;
        }
    }

    public void OnMapButtonClick()
    {
        BlackLevelLoader.instance.LoadLevel(Scene.TrackBlocks);
    }

    /// <summary>
    /// Unlike ToOutfitFromWelcome, this entry does not wait for a running animation, show the back
    /// button or send a screen event.
    /// </summary>
    public void OnCustomizationButtonClick()
    {
        Debug.Log("+++ OnCustomizationButtonClick");

        // While the store is open this and the test-drive and upgrade buttons do nothing.
        if (StoreUIController.Instance.IsOnScreen)
            return;

        InOutfitFromWelcome = true;
        PlayerData.Instance.GarageState = GarageStates.StickmanCustomizationScreen;
        // The outfit comic is shown only on the first outfit visit, as the flag is kept in
        // PlayerData.
        if (!PlayerData.Instance.WasFirstOutfitClick)
        {
            PlayerData.Instance.WasFirstOutfitClick = true;
            ComicsUIController.Instance.ShowComics(Comics.Outfit);
        }

        ChooseBikeController.Instance.HideChooseBikeUI();
        CustomizationUIController.Instance.ShowUI();

        AnimationManager.Instance.PlayAnimationForward(MainCamera.gameObject, CameraAnimationToOutfitFromSofa);
    }

    public void OntestDriveButtonClick()
    {
        if (StoreUIController.Instance.IsOnScreen)
            return;

        // Test drive goes through LevelLoader, while the map goes through BlackLevelLoader.
        SA_Singleton<LevelLoader>.instance.LoadLevel(Scene.TestDrive);
    }

    public void OnUpgradeButtonClick()
    {
        if (StoreUIController.Instance.IsOnScreen)
            return;

        Dictionary<string, object> args = new Dictionary<string, object>();
        args.Add("Screen", "Upgrade");
        ST_AnalyticManager.SendEvent(EventName.ScreenOpen, args);

        PlayerData.Instance.GarageState = GarageStates.BikeUpgradesScreen;
        ChooseBikeController.Instance.HideChooseBikeUI();
        AnimationManager.Instance.PlayAnimationForward(MainCamera.gameObject, CameraAnimationToUpgradeFromGarage);
        UpgradesUIController.Instance.Show();
    }

    public void ButtonBackClick()
    {
        Debug.Log("+++ ButtonBackClick");
        // Taps during a camera transition are ignored so a second animation cannot start halfway
        // through the first.
        if (AnimationManager.Instance.AnimationIsRunning)
            return;

        // With the store open, back only restores the current screen's own UI and returns;
        // GarageState is unchanged.
        if (StoreUIController.Instance.IsOnScreen)
        {
            
            Adunion4Unity.Instance.ShowCoinIcon(100, 20);
            switch (PlayerData.Instance.GarageState)
            {
                case GarageStates.ChooseBikeScreen:
                    Debug.Log("+++ *** StoreUIController ChooseBikeScreen");
                    ChooseBikeController.Instance.InfoPanel.ShowPanel(false);
                    break;

                case GarageStates.StickmanCustomizationScreen:
                    Debug.Log("+++ *** StoreUIController StickmanCustomizationScreen");
                    CustomizationUIController.Instance.ResetToCurrent();
                    CustomizationUIController.Instance.ShowUI();
                    break;

                case GarageStates.BikeUpgradesScreen:
                    Debug.Log("+++ *** StoreUIController BikeUpgradesScreen");
                    UpgradesUIController.Instance.Show();
                    break;

                default:
                    break;
            }
            return;
        }
        
        // Back from a bike chosen for multiplayer returns to the sofa and reopens multiplayer
        // instead of staying in the garage.
        if (IsFromMultiplayer && PlayerData.Instance.GarageState == GarageStates.ChooseBikeScreen)
        {
            Debug.Log("+++ *** IsFromMultiplayer ChooseBikeScreen");
            Adunion4Unity.Instance.ShowCoinIcon(100, 20);
            AnimationManager.Instance.PlayAnimationForward(MainCamera.gameObject, CameraAnimationToSofaFromBike);
            ChooseBikeController.Instance.InfoPanel.HidePanel();
            IsFromMultiplayer = false;
            
            PlayerData.Instance.GarageState = GarageStates.SofaScreen;
            MultiplayerUIController.Instance.ShowMultiplayer();
            return;
        }
        

		// The lottery is closed before settings; each overlay consumes the tap and leaves
		// GarageState unchanged.
		if (LotteryOnScreen)
		{
            Debug.Log("+++ *** IsFromMultiplayer LotteryOnScreen");
            Adunion4Unity.Instance.ShowCoinIcon(100, 20);
			HideLottery();
			return;
		}

        if (SettingsOnScreen)
        {
            Debug.Log("+++ *** IsFromMultiplayer SettingsOnScreen");
            Adunion4Unity.Instance.ShowCoinIcon(100, 20);
            HideSettings();
            return;
        }
        
        // The bike info panel is hidden for every state, including ones the switch does nothing
        // for.
        ChooseBikeController.Instance.InfoPanel.HidePanel();
        switch (PlayerData.Instance.GarageState)
        {
            case GarageStates.ChooseBikeScreen:
                Debug.Log("+++ *** ChooseBikeScreen");
                Adunion4Unity.Instance.ShowCoinIcon(100, 20);
                AnimationManager.Instance.PlayAnimationForward(MainCamera.gameObject, CameraAnimationToSofaFromBike);
                PlayerData.Instance.GarageState = GarageStates.SofaScreen;
                break;

            case GarageStates.StickmanCustomizationScreen:
                Debug.Log("+++ *** StickmanCustomizationScreen");
                Adunion4Unity.Instance.ShowCoinIcon(100, 20);
                // Without InOutfitFromWelcome the tap only shows the coin icon and the screen
                // stays.
                if (InOutfitFromWelcome)
                {
                    InOutfitFromWelcome = false;
                    CustomizationUIController.Instance.ResetToCurrent();

                    AnimationManager.Instance.PlayAnimationForward(MainCamera.gameObject, CameraAnimationToSofaFromOutfit);
                    CustomizationUIController.Instance.HideUI();
                    WelcomePanel.ShowPanel();

                    PlayerData.Instance.GarageState = GarageStates.SofaScreen;

                }
                break;

            case GarageStates.BikeUpgradesScreen:
                Debug.Log("+++ *** BikeUpgradesScreen");
                // Once the need-upgrade popup has been shown, the first back from upgrades marks
                // it finished and loads Track3; the steps below still run.
                if (!PlayerData.Instance.NeedUpgradeInfoFinished && PlayerData.Instance.NeedUpgradePopUpShowed)
                {
                    PlayerData.Instance.NeedUpgradeInfoFinished = true;
                    SA_Singleton<LevelLoader>.instance.LoadLevel(Scene.Track3);
                    Adunion4Unity.Instance.HiddenVideoIcon();
                }
				
                ChooseBikeController.Instance.ShowChooseBikeUI();
                AnimationManager.Instance.PlayAnimationForward(MainCamera.gameObject, CameraAnimationToGarageFromUpgrade);
                UpgradesUIController.Instance.Hide();
                
                // Back from upgrades lands on bike choice, not the sofa.
                PlayerData.Instance.GarageState = GarageStates.ChooseBikeScreen;
                break;

            case GarageStates.DailyChallengeScreen:
                Debug.Log("+++ *** DailyChallengeScreen");
                Adunion4Unity.Instance.ShowCoinIcon(100, 20);
                HideDailyChallengeSreen();
                break;

            default:
                break;
        }


    }

    public void GoGarageFromMultiplayer()
    {
        // Set first, so the info panel below gets true and a later back returns to multiplayer.
        IsFromMultiplayer = true;
        AnimationManager.Instance.PlayAnimationForward(MainCamera.gameObject, CameraAnimationToBikeFromSofa);
        ChooseBikeController.Instance.InfoPanel.ShowPanel(IsFromMultiplayer);
        ButtonBack.ShowBackButton();
        PlayerData.Instance.GarageState = GarageStates.ChooseBikeScreen;
    }

    public void ButtonGoOnMap()
    {
        Debug.Log("+++ ButtonGoOnMap");
        // The video icon is hidden even when the tap is then ignored for a running animation.
        Adunion4Unity.Instance.HiddenVideoIcon();
        if (AnimationManager.Instance.AnimationIsRunning)
            return;

        Dictionary<string, object> args = new Dictionary<string, object>();
        args.Add("Screen", "TrackBlock");
        ST_AnalyticManager.SendEvent(EventName.ScreenOpen, args);

        OnMapButtonClick();
    }

    public void ToOutfitFromWelcome()
    {
        if (AnimationManager.Instance.AnimationIsRunning)
            return;

        InOutfitFromWelcome = true;
        PlayerData.Instance.GarageState = GarageStates.StickmanCustomizationScreen;
        if (!PlayerData.Instance.WasFirstOutfitClick)
        {
            PlayerData.Instance.WasFirstOutfitClick = true;
            ComicsUIController.Instance.ShowComics(Comics.Outfit);
        }
        ButtonBack.ShowBackButton();
        ChooseBikeController.Instance.HideChooseBikeUI();
        AnimationManager.Instance.PlayAnimationForward(MainCamera.gameObject, CameraAnimationToOutfitFromSofa);
        CustomizationUIController.Instance.ShowUI();

        Dictionary<string, object> args = new Dictionary<string, object>();
        args.Add("Screen", "Outfit");
        ST_AnalyticManager.SendEvent(EventName.ScreenOpen, args);
    }

    #region Buttons
    public void ButtonGarageInWelcomeClick()
    {
        if (AnimationManager.Instance.AnimationIsRunning)
            return;

        AnimationManager.Instance.PlayAnimationForward(MainCamera.gameObject, CameraAnimationToBikeFromSofa);
        PlayerData.Instance.GarageState = GarageStates.ChooseBikeScreen;
        ChooseBikeController.Instance.ShowChooseBikeUI();
        // Opened from the welcome screen, the info panel gets false, which separates it from the
        // multiplayer path.
        ChooseBikeController.Instance.InfoPanel.ShowPanel(false);

        Dictionary<string, object> args = new Dictionary<string, object>();
        args.Add("Screen", "Garage");
        ST_AnalyticManager.SendEvent(EventName.ScreenOpen, args);
    }

    public void ButtonFacebookClick()
    {
        Debug.Log("+++ ButtonFacebookClick");
        GoFacebook();
    }

    public void ButtonTwitterClick()
    {
        Debug.Log("+++ ButtonTwitterClick");
        GoTwitter();
    }

    public void ButtonGooglePlusClick()
    {
        Debug.Log("+++ ButtonGooglePlusClick");
        GoGooglePlus();
    }

    public void ButtonInstagramClick()
    {
        Debug.Log("+++ ButtonInstagramClick");
        GoInstagram();
    }
        
    public void ButtonCyreVexClick()
    {
        Debug.Log("+++ ButtonCyreVexClick");
        GoCyreVex();
    }

    public void ButtonLorbeVoClick()
    {
        Debug.Log("+++ ButtonLorbeVoClick");
        GoLorbeVo();
    }

    public void ClickMultiplayerButton()
    {
        Debug.Log("+++ ClickMultiplayerButton");
        MultiplayerUIController.Instance.ShowMultiplayer();
    }

    public void ClickMultiplayerLock()
    {
        // The closed-multiplayer popup appears 0.3 seconds of game time after the tap.
        base.Invoke("ShowMultiplayerLockWithDelay", 0.3f);
    }

    private void ShowMultiplayerLockWithDelay()
    {
        PopUpController.Instance.ShowPopUp(PopUp.multiplayer_closed, null);
    }

    public void ClickCheatButton()
    {
        MoneyController.Instance.AddMoney(66666, ST_MoneyRewardType.Cheat);
    }

    public void ButtonEveryplayClick()
    {
        Debug.Log("+++ ButtonEveryplayClick");
        // Until the warning is accepted once, the popup comes first; after that Everyplay opens
        // half a second after the tap.
        if (!PlayerData.Instance.RePlayState)
        {
            PopUpController.Instance.ShowPopUp(PopUp.everyplay_warning, EveryPlayPopUpHandler);
        }
        else
        {
            Invoke("GoEveryplay", 0.5f);
        }
    }
        
    public void ButtonSettingsClick()
    {
        ShowSettings();
    }
        
    public void ButtonLotteryClick()
    {
        Dictionary<string, object> args = new Dictionary<string, object>();
        args.Add("Screen", "Lottery");
        ST_AnalyticManager.SendEvent(EventName.ScreenOpen, args);

        ShowLottery();
    }

    public void ShowDailyChallengeSreen()
    {
        Debug.Log("+++ ShowDailyChallengeSreen");
        Adunion4Unity.Instance.HiddenVideoIcon();
        ButtonBack.ShowBackButton();
        // The top panel is hidden as a whole here; HideDailyChallengeSreen activates it again.
        TopPanel.gameObject.SetActive(false);
        DailyChallengeController.Instance.ShowCallendar();        
        PlayerData.Instance.GarageState = GarageStates.DailyChallengeScreen;

        Dictionary<string, object> args = new Dictionary<string, object>();
        args.Add("Screen", "DailyChallenge");
        ST_AnalyticManager.SendEvent(EventName.ScreenOpen, args);
    }

    private void EveryPlayPopUpHandler(int actionType)
    {
        // Only Accept stores RePlayState and opens Everyplay; any other answer leaves the warning
        // to show again.
        if (actionType == (int)PopUpCallbackInfo.Accept)
        {
            PlayerData.Instance.RePlayState = true;
            Invoke("GoEveryplay", 0.5f);
        }
    }
    #endregion
        
    private void GoEveryplay()
    {
        ST_ReplayController.Instance.OpenEveryplayUI();
    }

    private void GoCyreVex()
    {
        // Each social button sends a click action to the web server first, then opens the external
        // page.
        new WS_SocialAction(SocialAction.OTHER_CM, SocialEvent.CLICK).Send();
        Application.OpenURL("http://www.studio-one.example/");
    }

    private void GoLorbeVo()
    {
        new WS_SocialAction(SocialAction.OTHER_TRIBE, SocialEvent.CLICK).Send();
        Application.OpenURL("http://www.studio-two.example/");
    }

    private void GoFacebook()
    {
        new WS_SocialAction(SocialAction.FOLLOW_FB, SocialEvent.CLICK).Send();
        Application.OpenURL("https://social.example/facebook");
    }

    private void GoTwitter()
    {
        new WS_SocialAction(SocialAction.FOLLOW_TW, SocialEvent.CLICK).Send();
        Application.OpenURL("https://social.example/twitter");
    }
		
    private void GoGooglePlus()
    {
        new WS_SocialAction(SocialAction.FOLLOW_G, SocialEvent.CLICK).Send();
        Application.OpenURL("https://social.example/googleplus");
    }

    private void GoInstagram()
    {
        new WS_SocialAction(SocialAction.FOLLOW_IN, SocialEvent.CLICK).Send();
        Application.OpenURL("https://social.example/instagram");
    }

    

    private void ActionMultiplayerHide()
    {
        // The back button is shown whenever multiplayer closes; GarageState goes back to sofa only
        // when the player did not come from multiplayer.
        ButtonBack.ShowBackButton();
        this.isMultiplayerOnScren = false;
        if (!this.IsFromMultiplayer)
        {
            PlayerData.Instance.GarageState = GarageStates.SofaScreen;
            WelcomePanel.ShowPanel();
        }
        this.TopPanel.ShowStoreButton();
    }

    private void ActionMultiplayerShow()
    {
        this.isMultiplayerOnScren = true;
        WelcomePanel.HidePanel();
        this.TopPanel.HideStoreButton();
        ButtonBack.HideBackButton();
    }

    private void ActionStoreHide()
    {
        // Blur goes off before the multiplayer check, so it is cleared even when the rest is
        // skipped.
        GarageBlurOff();

        // With multiplayer open, the store button and back button stay as multiplayer left them.
        if (isMultiplayerOnScren)
            return;

        this.TopPanel.ShowStoreButton();
        switch (PlayerData.Instance.GarageState)
        {
            case GarageStates.SofaScreen:
                break;

            case GarageStates.ChooseBikeScreen:
                ChooseBikeController.Instance.InfoPanel.ShowPanel(false);
                ButtonBack.ShowBackButton();
                break;

            case GarageStates.StickmanCustomizationScreen:
                CustomizationUIController.Instance.ShowUI();
                ButtonBack.ShowBackButton();
                break;

            case GarageStates.BikeUpgradesScreen:
                ButtonBack.ShowBackButton();
                break;

            default:
                break;
        }
    }

    private void ActionStoreShow()
    {
        // Only the bike info panel and the customization UI are hidden per state; the top-panel
        // store button and back button are hidden for every state.
        switch (PlayerData.Instance.GarageState)
        {
            case GarageStates.SofaScreen:
                break;

            case GarageStates.ChooseBikeScreen:
                ChooseBikeController.Instance.InfoPanel.HidePanel();
                break;

            case GarageStates.StickmanCustomizationScreen:
                CustomizationUIController.Instance.HideUI();
                break;

            case GarageStates.BikeUpgradesScreen:
                break;

            default:
                break;
        }
        this.TopPanel.HideStoreButton();
        ButtonBack.HideBackButton();
        
        GarageBlurOn();
    }

    private void HideDailyChallengeSreen()
    {
        ButtonBack.HideBackButton();
        this.TopPanel.gameObject.SetActive(true);
        DailyChallengeController.Instance.HideCallendar();
        PlayerData.Instance.GarageState = GarageStates.SofaScreen;
    }

    private void GarageBlurOn()
    {
        // Looks up BlurEffect on Camera.main on every call, so the main camera must carry that
        // component.
        Camera.main.GetComponent<BlurEffect>().enabled = true;
    }

    private void GarageBlurOff()
    {
        Camera.main.GetComponent<BlurEffect>().enabled = false;
    }

	private void ShowLottery()
	{
        Debug.Log("+++ ShowLottery");
        // The video icon is hidden before the guard, so even a repeat call hides it.
        Adunion4Unity.Instance.HiddenVideoIcon();
		if (this.LotteryOnScreen)
			return;
		
		LotteryOnScreen = true;
		// HideCamera here is paired with ShowCamera in HideLottery; the coin zone is disabled
		// while the lottery is open.
		WelcomePanel.HideCamera();
        this.GarageBlurOn();
        ButtonBack.ShowBackButton();
        this.TopPanel.HideStoreButton();
		this.TopPanel.CoinsClickableZoneState(false);
        LotteryController.Instance.ShowLottery();
	}

	private void HideLottery()
	{
		if (!LotteryOnScreen)
			return;
		
		LotteryOnScreen = false;
		WelcomePanel.ShowCamera();
        this.GarageBlurOff();
        ButtonBack.HideBackButton();
        this.TopPanel.ShowStoreButton();
		this.TopPanel.CoinsClickableZoneState(true);
        LotteryController.Instance.HideLottery();
	}
    private void ShowSettings()
    {
        Debug.Log("+++ ShowSettings");
        Adunion4Unity.Instance.HiddenVideoIcon();
        if (this.SettingsOnScreen)
            return;
        // The full-screen ad is requested after the guard, so once per opening of settings.
        Adunion4Unity.Instance.ShowFullScreenAd("15");
        this.SettingsOnScreen = true;
        this.GarageBlurOn();
        WelcomePanel.HidePanel();
        ButtonBack.ShowBackButton();
        SettingsPanelController.Instance.Show();
    }

    private void HideSettings()
    {
        if (!this.SettingsOnScreen)
            return;
        this.GarageBlurOff();
        this.SettingsOnScreen = false;
        // Closing settings shows the welcome panel again, since ShowSettings hid it.
        WelcomePanel.ShowPanel();
        this.ButtonBack.HideBackButton();
        SettingsPanelController.Instance.Hide();
    }

    #endregion
}
