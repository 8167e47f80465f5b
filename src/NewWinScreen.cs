/*
 * Fills the level-complete screen of a single-player track with results and rewards, and handles
 * what comes after it. SetAllValues builds the screen in one pass: title, stars, times, ad offer,
 * race stats, next-star goal and earned cash, then plays the animations. LoadNextLevel chooses
 * between the garage, the track-block menu and the next track, and ignores repeated clicks. RateIt
 * decides which rate-us or promotion popups to show, based on the current track number and
 * PlayerData flags.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
public class NewWinScreen : MonoBehaviour
{
	public Text CompleteText;
	
	public Text TimeLabel;
	public Text BestTimeLabel;
	public Text MaxSpeedLabel;
	public Text BonusTimeLabel;
	public Text CrashPenaltyLabel;
	public Text NextStarTimeLabel;
	public Text NextStarTypeLabel;
	public Text NextStarMeasureLabel;
	public GameObject NextStarStarImage;
	public GameObject NextStarCoinsImage;
	public Text TotalRewardLabel;

    public Text Star1Time;
    public Text Star2Time;
    public Text Star3Time;

	public GameObject Star1;
	public GameObject Star2;
	public GameObject Star3;

	public GameObject Advertising;
	public GameObject AdvertisingLabel;
    public GameObject NextTrackButton;

	public Text MoreCoinsAd;
	public GameObject NewRecordPanel;

	public Image VideoRecImage;
	public Sprite ReplaycitIcon;
    /// <summary>
    /// Set on the first LoadNextLevel call so later clicks on this screen do nothing.
    /// </summary>
    private bool LoadNextLevelWasClicked;

    public List<GameObject> AnimatedObjects = new List<GameObject>();

    void Start(){
        // Reads the last two characters of the scene name as the level number, so a name ending in
        // "30" hides the next-track button image. If parsing fails, TryParse sets the value to 0
        // and the button stays visible.
        string levelName = Application.loadedLevelName;
        string levelNumber = levelName.Substring(levelName.Length - 2);
        int levelNumberInt = 1;
        int.TryParse(levelNumber, out levelNumberInt);
        if (levelNumberInt == 30) NextTrackButton.GetComponent<Image>().enabled = false;

		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			VideoRecImage.overrideSprite = ReplaycitIcon;
		}

	}
	
    public void PlayAnimations()
    {
        for(int i=0;i<AnimatedObjects.Count;i++){
            
			Singletone<AnimationManager>.Instance.PlayAnimationForwardAnyway(AnimatedObjects[i]);
		}
    }

	public void SetAllValues()
	{
        TrackTemplate currentLevelTpl = NonMonoSingleton<TracksConfig>.Instance.CurrentTrack;

		setCompleteTextName();
        SetStars(currentLevelTpl);
		TimeLabel.text = RaceTimer.Instance.GetTimeFormatedForWinScreenWithouMinutes();
        BestTimeLabel.text = RaceTimer.Instance.GetTimeFormatedForWinScreenWithoutMinutes(currentLevelTpl.BestTimeInTicks);
		// Rolls the ad reward multiplier first; gameReward is read right after to choose the offer
		// text.
		Adunion4Unity.Instance.RandomMulty();

		string newReward;
		// A multiplier of 1 advertises "DOUBLE"; any other value advertises "5 TIMES".
		if (Adunion4Unity.gameReward == 1) 
		{
			newReward = "DOUBLE";
		} 
		else 
		{
			newReward = "5 TIMES";
		}

		MoreCoinsAd.text = "Watch ADS" + " " + newReward + " " + "COINS";
		MoreCoinsAd.font = SA_Singleton<LocalizationController>.instance.GetFont(MoreCoinsAd);
        Advertising.SetActive(SA_Singleton<ST_AdMediationController>.instance.IsVideoReady);
        AdvertisingLabel.SetActive(SA_Singleton<ST_AdMediationController>.instance.IsVideoReady);
        SetMaxSpeed();
        SetBonusTime();
        SetTimeToNextStar(currentLevelTpl);
        SetCrashPenalty();

        TotalRewardLabel.text = "+" + Singletone<GamePlayController>.Instance.Stats.EarnedCash.ToString();

        // The animations start only after every label has its value.
        PlayAnimations();

	}

	public void setCompleteTextName()
	{
        CompleteText.text = SA_Singleton<LocalizationController>.instance.GetLocalizedString("level") + " " + NonMonoSingleton<TracksConfig>.Instance.CurrentTrack.TrackNumber + " " + SA_Singleton<LocalizationController>.instance.GetLocalizedString("completed");
		CompleteText.font = (SA_Singleton<LocalizationController>.instance.GetFont(CompleteText));
	}
    public void SetMaxSpeed()
    {
        MaxSpeedLabel.text = Singletone<GamePlayController>.Instance.Stats.MaxSpeedString;
    }
    public void SetBonusTime()
    {
        BonusTimeLabel.text = Singletone<GamePlayController>.Instance.Stats.BonusTimeString;
    }
    public void SetTimeToNextStar(TrackTemplate Track)
    {
        string timeToNextStar = Singletone<GamePlayController>.Instance.Stats.TimeToNextStartString;

        // Once a track is at Gold state, the next-star slot shows the three-star coin bonus, and
        // the star icon is swapped for the coin icon.
        if (Track.State == TrackState.Gold)
        {
            NextStarTimeLabel.text = Track.ThreeStarsBonus.ToString();

            NextStarMeasureLabel.text = SA_Singleton<LocalizationController>.instance.GetLocalizedString("coins_many_small");
            NextStarMeasureLabel.font = SA_Singleton<LocalizationController>.instance.GetFont(NextStarMeasureLabel.font.name);

            NextStarTypeLabel.text = SA_Singleton<LocalizationController>.instance.GetLocalizedString("three_stars_bonus");
            NextStarTypeLabel.font = SA_Singleton<LocalizationController>.instance.GetFont(NextStarTypeLabel.font.name);

            NextStarStarImage.SetActive(false);
            NextStarCoinsImage.SetActive(true);

        }
        else
        {  
            // Below Gold it shows seconds to the next star. This branch does not toggle the star
            // and coin icons, so they keep whatever state they already had.
            NextStarMeasureLabel.text = SA_Singleton<LocalizationController>.instance.GetLocalizedString("sec");
            NextStarMeasureLabel.font = SA_Singleton<LocalizationController>.instance.GetFont(NextStarMeasureLabel.font.name);

            NextStarTypeLabel.text = SA_Singleton<LocalizationController>.instance.GetLocalizedString("next_star_time");
            NextStarTypeLabel.font = SA_Singleton<LocalizationController>.instance.GetFont(NextStarTypeLabel.font.name);

            NextStarTimeLabel.text = timeToNextStar;
        }
    }
    public void SetCrashPenalty()
    {
        CrashPenaltyLabel.text = Singletone<GamePlayController>.Instance.Stats.PenaltyTimeLossString;

    }
	public void SetStars(TrackTemplate Track)
	{
        // The new-record panel is shown or hidden on every call, so it never carries over a state
        // from earlier.
        if(Singletone<GamePlayController>.Instance.Stats.IsNewRecord)
        {
            NewRecordPanel.SetActive(true);
        }
        else
        {
            NewRecordPanel.SetActive(false);
        }


        
        Star1Time.text = GetTimeFormatedForWinScreen(Track.Star1Time);
        Star2Time.text = GetTimeFormatedForWinScreen(Track.Star2Time);
        Star3Time.text = GetTimeFormatedForWinScreen(Track.Star3Time);

		// Star objects above the earned count are hidden. Each earned star's threshold time is
		// drawn black with a white outline. Two stars, for example, hide Star3 and restyle only
		// the Star1 and Star2 times. Counts outside 0–3 change nothing.
		int earnedStars = Singletone<GamePlayController>.Instance.Stats.EarnedStars;

		switch(earnedStars)
		{
		case 0:
			Star1.SetActive(false);
			Star2.SetActive(false);
			Star3.SetActive(false);
			break;
		case 1:
			Star2.SetActive(false);
			Star3.SetActive(false);

            Star1Time.color = Color.black;
            Star1Time.gameObject.GetComponent<Outline>().effectColor = Color.white;
			break;
		case 2:
			Star3.SetActive(false);
            Star1Time.color = Color.black;
            Star1Time.gameObject.GetComponent<Outline>().effectColor = Color.white;

            Star2Time.color = Color.black;
            Star2Time.gameObject.GetComponent<Outline>().effectColor = Color.white;
			break;
		case 3:
            Star1Time.color = Color.black;
            Star1Time.gameObject.GetComponent<Outline>().effectColor = Color.white;

            Star2Time.color = Color.black;
            Star2Time.gameObject.GetComponent<Outline>().effectColor = Color.white;

            Star3Time.color = Color.black;
            Star3Time.gameObject.GetComponent<Outline>().effectColor = Color.white;
			break;
		}

		
		
	}

    void BonusPopupCallback(int result){
        
    }


	string GetTimeFormatedForWinScreen(int time){
		int seconds = time;
		int hundredths = time*100%100;
		string currentTimeFormated = string.Format("{0:d2}:{1:d2}", seconds, hundredths);
		return currentTimeFormated;
	}

    /// <summary>
    /// Coroutine that plays each object's animation and then waits the delay, including after the
    /// last one. Three objects at 0.5 take 1.5 seconds.
    /// </summary>
    IEnumerator PlayAnimationsWithDelay(List<GameObject> objects, float delay){
        foreach(GameObject go in objects){
            Singletone<AnimationManager>.Instance.PlayAnimationForwardAnyway(go);
            yield return new WaitForSeconds(delay);
        }
    }

	public void LoadNextLevel()
	{
        Debug.Log("+++ LoadNextLevel");
        if (LoadNextLevelWasClicked)
        {
            return;
        }
        // The full-screen ad request is issued before the guard flag is set and before any scene
        // load.
        Adunion4Unity.Instance.ShowFullScreenAd("12");
        LoadNextLevelWasClicked = true;

        // The last level returns to the garage. A next track in a different block opens the block
        // list. Otherwise the next track loads directly.
        if (NonMonoSingleton<TracksConfig>.Instance.CurrentTrack.IsLastLevel)
        {
            SA_Singleton<LevelLoader>.instance.LoadLevel(Scene.Garage);
        }
        else if (!NonMonoSingleton<TracksConfig>.Instance.CurrentTrack.Block.Id.Equals(NonMonoSingleton<TracksConfig>.Instance.NextTrack.Block.Id))
        {
            SA_Singleton<LevelLoader>.instance.LoadLevel(Scene.TrackBlocks);
        }
        else
        {
            SA_Singleton<LevelLoader>.instance.LoadNextTrack();
        }
	}

    /// <summary>
    /// Acts only once the next track is actually unlocked. It then unsubscribes, closes the popup
    /// and loads that track.
    /// </summary>
    void HandleBlockUnlockedAction(TrackBlockTemplate block)
    {
        if (NonMonoSingleton<TracksConfig>.Instance.NextTrack.IsUnlocked)
        {
            UnlockController.ActionBlockUnlocked -= HandleBlockUnlockedAction;
            Singletone<PopUpController>.Instance.DismissPopUp();
            SA_Singleton<LevelLoader>.instance.LoadNextTrack();
        }
    }

    void HandleMopedkaPopUp(int res)
    {
        // A result of -1 from the popup starts the Facebook login.
        if(res == -1) {
            NonMonoSingleton<ST_Facebook>.Instance.LogIn();
        }
    }

    public void RateIt()
    {
        // No popup is shown after an offer has already appeared.
        if (OffersController.WasOffer) return;
        int currentTrackNumber = NonMonoSingleton<TracksConfig>.Instance.CurrentTrack.TrackNumber;

        // The popups are checked one after another without returning, so a single call can request
        // more than one of them.
        if (currentTrackNumber == 7 && !Singletone<UnlockController>.Instance.IsBikeUnlocked("burrito")) {
            Singletone<PopUpController>.Instance.ShowPopUp(PopUp.mopedka_fb, HandleMopedkaPopUp);
        }

        if (currentTrackNumber == 10 && !Singletone<PlayerData>.Instance.WasRateUsShowedOnTrack(currentTrackNumber)){
            SingletonePrefab<RateUsController>.Instance.ShowRateUsPanel(RateUsPanel.onNumberTrack);
        }
        foreach (TrackBlockTemplate block in NonMonoSingleton<TrackBlocksConfig>.Instance.BlocksList)
        {
            // Rate-us is requested when the current track is the first track of any block other
            // than track 1, and it has not yet been shown on that track.
            if (currentTrackNumber != 1 && currentTrackNumber == block.FirstTrackIndex && !Singletone<PlayerData>.Instance.WasRateUsShowedOnTrack(currentTrackNumber))
            {
                SingletonePrefab<RateUsController>.Instance.ShowRateUsPanel(RateUsPanel.onBlock);
            }
        }
        // The purchase flags are cleared before the panel is shown, so the on-buy prompt appears
        // only once.
        if (!Singletone<PlayerData>.Instance.WasRateUsShowedOnBuy && Singletone<PlayerData>.Instance.NewBikeWasBought){
            Singletone<PlayerData>.Instance.WasRateUsShowedOnBuy = true;
            Singletone<PlayerData>.Instance.NewBikeWasBought = false;
            SingletonePrefab<RateUsController>.Instance.ShowRateUsPanel(RateUsPanel.onBuy);
        }
    }

    void OnDestroy(){
        // Removing a handler that was never added is harmless for a C# event, so this is fine to
        // call on every destroy.
        UnlockController.ActionBlockUnlocked -= HandleBlockUnlockedAction;
    }
}
