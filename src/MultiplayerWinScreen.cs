/*
 * Fills the end-of-race screen for a two-player turn-based match and for a simulated match against
 * a placeholder opponent. Callers first set the participants, either real ones with their finish
 * times or fake ones. They then call CheckMatchState or CheckFakeMatchState to set the result
 * title and button text. Both name setters cut long names to the same maximum length. Real
 * participants also start an avatar download that fills the avatar image when it finishes. While
 * the screen is active, FixedUpdate keeps copying the player's current effort count into its
 * label.
 */
using UnityEngine;
using UnityEngine.UI;

public class MultiplayerWinScreen : MonoBehaviour
{
	public Text PlayerLeftName;
    public Text PlayerLeftTime;
	public Image PlayerLeftAvatar;

    public Text PlayerRightName;
    public Text PlayerRightTime;
    public Image PlayerRightAvatar;

    public Text GameReward;
    public Text GameEfforts;

    public Text LeftButtonText;
    public Text RightButtonText;
    public Text TitleText;

    /// <summary>
    /// Participants kept so the photo-loaded handlers can unsubscribe from the same objects they
    /// subscribed to.
    /// </summary>
    private UM_TBM_Participant LeftParticipant;
    private UM_TBM_Participant RightParticipant;
    private ST_TBM_MatchData MatchData;

    public GameObject Advertising;
    public GameObject AdvertisingLabel;

    /// <summary>
    /// Names longer than this many characters are cut and end in "...".
    /// </summary>
    private int PlayerNameMaxLenght = 25; 

    /// <summary>
    /// Filled with the player's race time by SetFakeLeftParticipant. CheckFakeMatchState compares
    /// it against FakeRightTime, so the setter must run first, or the default 0 would always win.
    /// </summary>
    public float FakeLeftTime = 0.0f;

    public float FakeRightTime = 42.37f;

    public bool IsFakeWin = false;

	/// <summary>
	/// Runs on every physics step, so the efforts label follows changes in PlayerData without any
	/// explicit call.
	/// </summary>
	void FixedUpdate () 
	{
        GameEfforts.text = Singletone<PlayerData>.Instance.CurrentMultiplayerEfforts.ToString(); 
	}

    public void CheckEfforts()
    {
        int efforts = Singletone<PlayerData>.Instance.CurrentMultiplayerEfforts;
        GameEfforts.text = efforts.ToString();
    }

    public void SetReward(int rewardValue)
    {
        // Displays twice the stake, so a reward value of 50 shows the prize label followed by
        // ":100".
        GameReward.text = SA_Singleton<LocalizationController>.Instance.GetLocalizedString("bet_prize") + ":" + (rewardValue*2).ToString();
    }

    public void CheckAdvertising()
    {
        Advertising.SetActive(SA_Singleton<ST_AdMediationController>.instance.IsVideoReady);
        AdvertisingLabel.SetActive(SA_Singleton<ST_AdMediationController>.instance.IsVideoReady);
    }

    public void SetFakeLeftParticipant()
    { 
        string leftPlayerName = string.Empty;
        // Uses the signed-in game service player's name when there is one, otherwise the localized
        // placeholder name.
        if(SA_Singleton<UM_GameServiceManager>.Instance.Player != null)
        {
            leftPlayerName = SA_Singleton<UM_GameServiceManager>.Instance.Player.Name;                    
        }
        else
        {
            leftPlayerName =  SA_Singleton<LocalizationController>.Instance.GetLocalizedString("your_name");
        }

        FakeLeftTime = RaceTimer.Instance.GetCurrentGlobalTime();
        // A 30-character name becomes its first 25 characters plus "...". Names of 25 characters
        // or fewer are shown unchanged.
        PlayerLeftName.text = leftPlayerName.Length > PlayerNameMaxLenght ? leftPlayerName.Substring(0, PlayerNameMaxLenght) + "..." : leftPlayerName;
        PlayerLeftTime.text = GetTimeFormatedForWinScreenWithouMinutes(FakeLeftTime);
    }

    public void SetFakeRightParticipant()
    {        
        PlayerRightName.text = SA_Singleton<LocalizationController>.Instance.GetLocalizedString("fake_player");
        PlayerRightTime.text = GetTimeFormatedForWinScreenWithouMinutes(FakeRightTime);
    }

    public void SetLeftParticipant(UM_TBM_Participant particiopant, float time)
    {
        LeftParticipant = particiopant;

        // Same truncation as for the fake player, applied to the participant's display name.
        PlayerLeftName.text = LeftParticipant.DisplayName.Length > PlayerNameMaxLenght ? LeftParticipant.DisplayName.Substring(0, PlayerNameMaxLenght) + "..." : LeftParticipant.DisplayName;
        // A time of exactly 0 is shown as "--:--" instead of a formatted time.
        if(time == 0)
        {
            PlayerLeftTime.text = "--:--";
        }
        else
        {
            PlayerLeftTime.text = GetTimeFormatedForWinScreenWithouMinutes(time);
        }

        // Subscribes before starting the load so the completion event is not missed. The handler
        // unsubscribes itself when it runs.
        LeftParticipant.SmallPhotoLoaded += HandleSmallPhotoLoadedLeftParticipant;
        LeftParticipant.LoadSmallPhoto();
    }

    public void SetRightParticipant(UM_TBM_Participant particiopant, float time)
    {
        RightParticipant = particiopant;

        PlayerRightName.text = RightParticipant.DisplayName.Length > PlayerNameMaxLenght ? RightParticipant.DisplayName.Substring(0, PlayerNameMaxLenght) + "..." : RightParticipant.DisplayName;
        if(time == 0)
        {
            PlayerRightTime.text = "--:--";
        }
        else
        {
            PlayerRightTime.text = GetTimeFormatedForWinScreenWithouMinutes(time);
        }
        RightParticipant.SmallPhotoLoaded += HandleSmallPhotoLoadedRightParticipant;
        RightParticipant.LoadSmallPhoto();
    }

    string GetTimeFormatedForWinScreenWithouMinutes(float playerTime)
    {
        // Seconds are the truncated whole part and hundredths the first two decimals. 12.5 becomes
        // 1250 % 100 = 50, giving "12:50". There is no minutes field, so 125.5 shows as "125:50".
        int wholeSeconds = (int)playerTime;
        int hundredths = (int)(playerTime * 100f % 100);
        string currentTimeFormated = string.Format("{0:d2}:{1:d2}", wholeSeconds, hundredths);

        return currentTimeFormated;
    }

    void HandleSmallPhotoLoadedLeftParticipant(Texture2D photo) 
    {
        // Unsubscribes first so this participant's handler runs at most once per LoadSmallPhoto
        // call.
        LeftParticipant.SmallPhotoLoaded -= HandleSmallPhotoLoadedLeftParticipant;

        // A null photo leaves the existing avatar sprite untouched.
        if(photo != null) 
        {
            // Builds a sprite covering the whole texture with a centered pivot.
            PlayerLeftAvatar.sprite = Sprite.Create(photo, new Rect(0, 0, photo.width, photo.height), new Vector2(0.5f, 0.5f));
        }
    }

    void HandleSmallPhotoLoadedRightParticipant(Texture2D photo) 
    {
        RightParticipant.SmallPhotoLoaded -= HandleSmallPhotoLoadedRightParticipant;

        if(photo != null) 
        {
            PlayerRightAvatar.sprite = Sprite.Create(photo, new Rect(0, 0, photo.width, photo.height), new Vector2(0.5f, 0.5f));
        }
    }

    public void CheckFakeMatchState()
    {
        // The lower time wins. Equal times fall to the "give up" branch, and the title text is not
        // changed in either branch.
        if(FakeLeftTime < FakeRightTime)
        {
            IsFakeWin = true;
            RightButtonText.text = SA_Singleton<LocalizationController>.Instance.GetLocalizedString("multiplayer_reward");
        }
        else
        {
            RightButtonText.text = SA_Singleton<LocalizationController>.Instance.GetLocalizedString("give_up");
        }
    }

    public void CheckMatchState(ST_TBM_MatchData matchData)
    {
        MatchData = matchData;
        // A result is decided only when both participants have data. Otherwise the button offers
        // to send the match on.
        if(MatchData.ParticipantsData.Count == 2)
        {
            // A strictly lower local time wins. A tie is shown as a loss.
            if(MatchData.LocalPlayerTime < MatchData.CompetitorTime)
            {
                RightButtonText.text = SA_Singleton<LocalizationController>.Instance.GetLocalizedString("multiplayer_reward");
                TitleText.text = SA_Singleton<LocalizationController>.Instance.GetLocalizedString("you_win")+"!";
            }
            else
            {
                RightButtonText.text = SA_Singleton<LocalizationController>.Instance.GetLocalizedString("give_up");
                TitleText.text = SA_Singleton<LocalizationController>.Instance.GetLocalizedString("you_loose")+"!";
            }
        }
        else
        {
            RightButtonText.text = SA_Singleton<LocalizationController>.Instance.GetLocalizedString("send_match");
        }
    }

    public void HandleFinishButtonclick()
    {
        // The return-to-multiplayer flag is set before the match is finished.
        Singletone<PlayerData>.Instance.UserReturnedToMultiplayer = true;
        Singletone<GamePlayController>.Instance.MultiplayerController.FinishMatch();
    }
		
}
