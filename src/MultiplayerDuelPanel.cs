/*
 * Shows one duel row, built as a tutorial fake, an incoming invitation or an existing match. The
 * row shows the opponent's name, the per-opponent win/loss record, an avatar, the pot, and an
 * action button whose label depends on match state. Setting up a row from an ended match also
 * settles it once: CheckMatchForReward records the outcome and pays out, then adds the match id to
 * PlayerData's ignore list so later rebuilds skip it. The play button opens the pot panel for
 * whichever source is set, and the close button declines, quits or removes it.
 */
using UnityEngine;
using UnityEngine.UI;
using DataModels;

public class MultiplayerDuelPanel : MonoBehaviour {
	public Text PlayerName;
	public Text WinsCounter;
	public Text DefeatsCounter;
	public Text ButtonsText;
	public Button CloseButton;
	public Image PlayerAvatar;
	public Sprite DefaultAvatar;
	public Image BackgroundImage;
	public Sprite NormalSprite;
	public Sprite WaitingSprite;
	public GameObject ActionButton;
	public GameObject WaitingPanel;
	public GameObject IsFriend;
	public GameObject MiddleLine;
	public Text PotLabel;
	public Text PotLValue;

	private UM_TBM_Match MatchTpl;
	private UM_TBM_Invite InviteTpl;
	/// <summary>
	/// Opponent whose photo event gets subscribed; OnDestroy unsubscribes through this field.
	/// </summary>
	private UM_TBM_Participant EnemySuka;
	ST_TBM_MatchData _MatchData;
	bool IsFake;
	int PlayerNameMaxLenght = 25;

	void OnDestroy()
	{
		if(EnemySuka != null) 
		{
			EnemySuka.SmallPhotoLoaded -= HandleSmallPhotoLoaded;
		}
	}
	
	private void SetCompetitor(UM_TBM_Participant particiopant)
	{
		EnemySuka = particiopant;
		SetWinsLosses(EnemySuka);
		if(EnemySuka != null)
		{
			// Names over 25 characters are cut to 25 plus "..."; an empty name falls back to the
			// "matching" text, as does a null participant.
			PlayerName.text = EnemySuka.DisplayName.Length > PlayerNameMaxLenght ? EnemySuka.DisplayName.Substring(0, PlayerNameMaxLenght) + "..." : EnemySuka.DisplayName;
			if(PlayerName.text.Length == 0)
			{
				PlayerName.text = LocalizationController.Instance.GetLocalizedString("matching");
			}
			// Only friends get their photo loaded; HandleSmallPhotoLoaded later swaps it in.
			if(SA_Singleton<UM_GameServiceManager>.Instance.IsParticipantFriend(EnemySuka))
			{
				IsFriend.SetActive(true);
				EnemySuka.SmallPhotoLoaded += HandleSmallPhotoLoaded;
				EnemySuka.LoadSmallPhoto();
			}
			else
			{
				IsFriend.SetActive(false);
				if(Application.platform == RuntimePlatform.Android)
				{
					PlayerAvatar.sprite = DefaultAvatar;
				}
			}
		}
		else
		{
			PlayerName.text = LocalizationController.Instance.GetLocalizedString("matching");
		}
	}
	
	void HandleSmallPhotoLoaded (Texture2D photo)
	{
		// Unsubscribes after the first delivery, so a later load cannot overwrite the avatar.
		EnemySuka.SmallPhotoLoaded -= HandleSmallPhotoLoaded;
		if(photo != null) 
		{
			PlayerAvatar.sprite = Sprite.Create(photo, new Rect(0, 0, photo.width, photo.height), new Vector2(0.5f, 0.5f));
		}
	}

	private void SetWinsLosses(UM_TBM_Participant currParticiopant)
	{
		WinsCounter.text = LocalizationController.Instance.GetLocalizedString("wins") + ":" + Singletone<PlayerData>.Instance.GetMultiplayerStatsForParticipant(currParticiopant).Wins;
		DefeatsCounter.text = LocalizationController.Instance.GetLocalizedString("losses") + ":" + Singletone<PlayerData>.Instance.GetMultiplayerStatsForParticipant(currParticiopant).Looses;
	}

	private void SetNormalPanelState()
	{
		BackgroundImage.overrideSprite = NormalSprite;
		ActionButton.SetActive(true);
		WaitingPanel.SetActive(false);
		MiddleLine.SetActive(true);
	}

	private void SetWaitingPanelState()
	{
		BackgroundImage.overrideSprite = WaitingSprite;
		ActionButton.SetActive(false);
		WaitingPanel.SetActive(true);
		MiddleLine.SetActive(false);
	}

	public void InitWithFake()
	{
		SetNormalPanelState();
		IsFriend.SetActive(false);
		IsFake = true;
		PlayerName.text = LocalizationController.Instance.GetLocalizedString("fake_player");
		ButtonsText.text = LocalizationController.Instance.GetLocalizedString("accept");
		PotLabel.text = LocalizationController.Instance.GetLocalizedString("pot") + ":";
		PotLValue.text = "300";
	}
	
	public void InitWithInvite(UM_TBM_Invite inviteInfo)
	{
		InviteTpl = inviteInfo;
		SetNormalPanelState();
		SetCompetitor(inviteInfo.Inviter);
		ButtonsText.text = LocalizationController.Instance.GetLocalizedString("accept");
		PotLabel.text = LocalizationController.Instance.GetLocalizedString("pot") + ":";
		PotLValue.text = "-----";
	}

	public void InitWithMatch(UM_TBM_Match mathcInfo)
	{
		MatchTpl = mathcInfo;
		
		// _MatchData must be set before CheckMatchForReward, which reads its pot from this field.
		_MatchData = new ST_TBM_MatchData(MatchTpl);
		SetNormalPanelState();
		CheckMatchForReward(_MatchData);
		SetCompetitor(mathcInfo.Competitor);
		if(MatchTpl.Status == UM_TBM_MatchStatus.Ended)
		{
			ButtonsText.text = LocalizationController.Instance.GetLocalizedString("rematch");
			if(MatchTpl.LocalParticipant.Outcome == UM_TBM_Outcome.Won)
			{
				PotLabel.text = LocalizationController.Instance.GetLocalizedString("you_won") + ":";
			}
			else if(MatchTpl.LocalParticipant.Outcome == UM_TBM_Outcome.Lost)
			{
				PotLabel.text = LocalizationController.Instance.GetLocalizedString("you_lost") + ":";
			}
			else
			{
				PotLabel.text = LocalizationController.Instance.GetLocalizedString("canceled") + ":";
			}
		}
		else
		{
			PotLabel.text = LocalizationController.Instance.GetLocalizedString("bet") + ":";
			if(MatchTpl.IsLocalPlayerTurn)
			{
				ButtonsText.text = LocalizationController.Instance.GetLocalizedString("play");
			}
			else
			{
				SetWaitingPanelState();
			}

		}
		// A pot of -1 means none is known and shows dashes; a won match shows double the local
		// pot, so a 150 bet shows 300, matching the payout in CheckMatchForReward.
		if(_MatchData.LocalPlayerPot != -1)
		{
			if(_MatchData.Match.LocalParticipant.Outcome == UM_TBM_Outcome.Won)
			{
				PotLValue.text = (_MatchData.LocalPlayerPot * 2).ToString();
			}
			else 
			{
				PotLValue.text = _MatchData.LocalPlayerPot.ToString();
			}
		}
		else
		{
			PotLValue.text = "-----";
		}
	}
	
	public void PlayClickHandler()
	{
		PlayClickSound();
		// The checks are independent, so the pot panel opens once for each source that is set.
		if(IsFake)
		{
			string name = LocalizationController.Instance.GetLocalizedString("fake_player");
			MultiplayerUIController.Instance.ShowPotPanel(name, MultiplayerMatchSource.fake);
		}
		if(InviteTpl != null)
		{
			MultiplayerUIController.Instance.ShowPotPanel(InviteTpl, MultiplayerMatchSource.invite);
		}
		if(MatchTpl != null)
		{
			if(MatchTpl.Status == UM_TBM_MatchStatus.Ended)
			{
				MultiplayerUIController.Instance.ShowPotPanel(MatchTpl, MultiplayerMatchSource.rematch);
			}
			else
			{
				MultiplayerUIController.Instance.ShowPotPanel(MatchTpl, MultiplayerMatchSource.activematch);
			}
		}
	}

	public void CloseClickHandler()
	{
		// Hidden first, so a second tap cannot repeat the decline or the refund.
		CloseButton.gameObject.SetActive(false);
		PlayClickSound();
		if(IsFake)
		{
			return;
		}
		if(InviteTpl != null)
		{
			TBM.Matchmaker.DeclineInvite(InviteTpl);
		}
		if(MatchTpl != null)
		{
			if(MatchTpl.Status == UM_TBM_MatchStatus.Ended)
			{
				MatchTpl.Remove();
			}
			else
			{
				// Leaving an unfinished match returns the local pot, clamped at 0 so the -1 "no
				// pot" value pays nothing, before quitting and removing the match.
				int pot = Mathf.Clamp(_MatchData.LocalPlayerPot, 0, int.MaxValue);
				Singletone<MoneyController>.Instance.AddMoney(pot, ST_MoneyRewardType.Multiplayer);
				if(MatchTpl.IsLocalPlayerTurn)
				{
					// Quitting on the local turn passes the competitor, who takes the turn.
					MatchTpl.QuitInTurn(MatchTpl.Competitor);
				}
				else
				{
					MatchTpl.QuitOutOfTurn();
				}
				MatchTpl.Remove();
			}
		}
	}

	private void PlayClickSound()
	{
		ESoundManager.PlaySound(GameConfig.CLICK_SOUND);
	}

	private void CheckMatchForReward(ST_TBM_MatchData matchData)
	{
		//Check if we use this match already
		if(Singletone<PlayerData>.Instance.IsMatchIgnored(matchData.Match.Id))
		{
			return;
		}
		
		UM_TBM_Match currentMatch = matchData.Match;
		int pot = Mathf.Clamp(_MatchData.LocalPlayerPot, 0, int.MaxValue);
		// Only ended matches are settled. A win adds to the opponent's win count and the total,
		// and pays twice the pot; a loss adds losses only; any other outcome refunds the pot.
		// Unfinished matches stay off the ignore list, so they are checked again on the next
		// rebuild.
		if(currentMatch.Status == UM_TBM_MatchStatus.Ended)
		{
			if(currentMatch.LocalParticipant.Outcome == UM_TBM_Outcome.Won)
			{
				Singletone<PlayerData>.Instance.IncrementWinForParticipant(currentMatch.Competitor);
				Singletone<PlayerData>.Instance.MultiplpayerWins++;
				Singletone<MoneyController>.Instance.AddMoney(pot * 2, ST_MoneyRewardType.Multiplayer);
			}
			else if(currentMatch.LocalParticipant.Outcome == UM_TBM_Outcome.Lost)
			{
				Singletone<PlayerData>.Instance.IncrementLooseForParticipant(currentMatch.Competitor);
				Singletone<PlayerData>.Instance.MultiplpayerLosses++;
			}
			else
			{
				Singletone<MoneyController>.Instance.AddMoney(pot, ST_MoneyRewardType.Multiplayer);
			}
			Singletone<PlayerData>.Instance.AddMatchToIgnoreList(currentMatch.Id);
		}
	}
}
