/*
 * Shows the result screen after a daily challenge day is won, then pays the day's reward and
 * advances challenge progress. Start fills every label first and only then runs SetReward. The
 * order matters because SetAllValues reads the progress index before SetReward increments it, so
 * the screen describes the day just finished and the day after it. Coins are credited from Start,
 * so each time this component starts it pays the reward once. Animations do not start
 * automatically; they run only when BeginAction is called.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Unity components wired in the inspector, holding the labels and objects the challenge results
/// are written into.
/// </summary>
public class DailyWinScreen : MonoBehaviour {

    public Text CompleteText;
    
    public Text DayProgress;
    public Text TotalRewardLabel;
    public Text MoreCoinsAd;
    
    public Text MaxSpeedLabel;
    public Text TricksAmountLabel;
    
    public Text NextBikeName;
    public Text NextRewardAmount;
    public GameObject Advertising;
    public GameObject AdvertisingLabel;
    public Image VideoRecImage;
    public Sprite ReplaycitIcon;

    /// <summary>
    /// Objects played forward, in list order, by PlayAnimations.
    /// </summary>
    public List<GameObject> AnimatedObjects = new List<GameObject>();

    void Start(){
        SetAllValues();
        SetReward();
        // On iPhone builds the video-record button swaps to the ReplaycitIcon sprite; other
        // platforms keep the sprite set in the scene.
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            VideoRecImage.overrideSprite = ReplaycitIcon;
        }
    }
    /// <summary>
    /// Public entry point that starts the screen's animations, kept separate from Start so the
    /// caller decides when they play.
    /// </summary>
    public void BeginAction()
    {
        PlayAnimations();
    }

    public void SetAllValues()
    {
        // The configured day count minus one gives the last zero-based day index. With 7 days this
        // is 6.
        int daysInChallenge = NonMonoSingleton<DailyChallengeConfig>.Instance.GetDaylyDays()-1;
        // Read before SetReward increments it, so this is still the index of the day just
        // completed.
        int currentDayIndex = Singletone<DailyChallengeController>.Instance.GetProgress();
        
        CompleteText.text = SA_Singleton<LocalizationController>.instance.GetLocalizedString("daily_challenge_complete");

        // The index is zero-based, so it is shown plus one: index 0 reads as "day 1".
        DayProgress.text = SA_Singleton<LocalizationController>.instance.GetLocalizedString("day") + " " + (currentDayIndex+1).ToString();
        DayProgress.font = SA_Singleton<LocalizationController>.instance.GetFont(DayProgress);

        MaxSpeedLabel.text = Singletone<GamePlayController>.Instance.Stats.MaxSpeedString;
        // Prefixes the trick count with "x", so 5 tricks shows "x5".
        TricksAmountLabel.text = "x"+ SAC_Singleton<TrickController>.instance.GetTricksAmount.ToString();

        MoreCoinsAd.text = SA_Singleton<LocalizationController>.instance.GetLocalizedString("earn") +" 300 " +SA_Singleton<LocalizationController>.instance.GetLocalizedString("more_coins"); 
        

        // The rewarded-video button and its label are shown only while an ad video is ready.
        Advertising.SetActive(SA_Singleton<ST_AdMediationController>.instance.IsVideoReady);
        AdvertisingLabel.SetActive(SA_Singleton<ST_AdMediationController>.instance.IsVideoReady);

        // On the last configured day there is no next day to preview. For example, with 7 days,
        // index 6 shows the "coming soon" text in both next-day labels.
        if (currentDayIndex == daysInChallenge)
        {
            NextBikeName.text = SA_Singleton<LocalizationController>.instance.GetLocalizedString("coming_soon"); ;
            NextRewardAmount.text = SA_Singleton<LocalizationController>.instance.GetLocalizedString("coming_soon"); ;
        }
        else
        {
            // Otherwise the template for the next day (index + 1) supplies the bike id, whose name
            // is looked up in the bike config, and the coin amount.
            string nextBikeID = NonMonoSingleton<DailyChallengeConfig>.Instance.GetCurrentDailyChallengeTplByProgress(currentDayIndex + 1).Bike;
            string nextBikeName = NonMonoSingleton<BikesConfig>.Instance.GetBikeTemplate(nextBikeID).Name;
            string nextReward = NonMonoSingleton<DailyChallengeConfig>.Instance.GetCurrentDailyChallengeTplByProgress(currentDayIndex + 1).CoinsQuantity.ToString();

            NextBikeName.text = nextBikeName;
            NextRewardAmount.text = nextReward;
        }

        // Each label's font is asked of the localization controller after its text is set, so the
        // font can match the text's language.
        DayProgress.font = SA_Singleton<LocalizationController>.instance.GetFont(DayProgress);
        CompleteText.font = SA_Singleton<LocalizationController>.instance.GetFont(CompleteText);
        DayProgress.font = SA_Singleton<LocalizationController>.instance.GetFont(DayProgress);
        MaxSpeedLabel.font = SA_Singleton<LocalizationController>.instance.GetFont(MaxSpeedLabel);
        TricksAmountLabel.font = SA_Singleton<LocalizationController>.instance.GetFont(TricksAmountLabel);
        NextBikeName.font = SA_Singleton<LocalizationController>.instance.GetFont(NextBikeName);
        NextRewardAmount.font = SA_Singleton<LocalizationController>.instance.GetFont(NextRewardAmount);
    }

    private void SetReward()
    {
        // The reward is shown with a leading "+", then the same amount is credited as a
        // DailyChallenge money reward.
        TotalRewardLabel.text = "+" + Singletone<DailyChallengeController>.Instance.GetReward();
        Singletone<MoneyController>.Instance.AddMoney(Singletone<DailyChallengeController>.Instance.GetReward(), ST_MoneyRewardType.DailyChallenge);
        // Progress advances only after the money is added, so one completed day pays exactly once
        // per start of this screen.
        Singletone<DailyChallengeController>.Instance.IncrementProgress();
        MoreCoinsAd.font = SA_Singleton<LocalizationController>.instance.GetFont(MoreCoinsAd);
        TotalRewardLabel.font = SA_Singleton<LocalizationController>.instance.GetFont(TotalRewardLabel);
    }

    private void PlayAnimations()
    {
        // Each animated object is played forward in turn; an empty list plays nothing.
        for(int i=0;i<AnimatedObjects.Count;i++){
            Singletone<AnimationManager>.Instance.PlayAnimationForwardAnyway(AnimatedObjects[i]);
        }
    }
}
