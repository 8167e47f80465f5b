/*
 * Stake picker shown before a duel. One of the SetWindow overloads records where the match came
 * from in LastSource and fills in the opponent's name and avatar. The arrow buttons cycle through
 * fixed stakes and publish the choice to PotValue and MultiplayerGameController.Pot.
 * ButtonPlayHandler checks the game-service connection, charges the stake and starts the match in
 * the way LastSource calls for. Disabling the window clears the source and every stored opponent
 * object, so SetWindow must be called each time before Play.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class MultiplayerPotWindow : MonoBehaviour
    {
        #region Fields

        public Image EnemyAvatar;
        public Sprite   DefaultAvatar;
        public Text     EnemyName;

        private string  EnemyID;

        /// <summary>
        /// Index into PotValues. It starts at 2 (300 coins) and is not reset on disable, so the
        /// window reopens on the last chosen stake.
        /// </summary>
        private int     PotIndex = 2;
        /// <summary>
        /// Stakes in the order the arrows step through them; 0 is shown as the localized "free"
        /// label.
        /// </summary>
        private int[]   PotValues = { 0, 150, 300, 500, 900 };
        /// <summary>
        /// Static, so other code can read the chosen stake after the window is gone.
        /// </summary>
        public static int     PotValue;

        private UM_Player TargetPlayer;
        private UM_TBM_Match MatchTpl;
        private UM_TBM_Invite InviteTpl;
        private UM_TBM_Participant CurrentCompetitor;

        /// <summary>
        /// Selects the branch in ButtonPlayHandler. The value none, which OnDisable sets, falls to
        /// the default branch and starts nothing.
        /// </summary>
        public static        MultiplayerMatchSource        LastSource = MultiplayerMatchSource.none;

        public Text CoinsValueText;

        void OnEnable()
        {
            // Re-applies the stored index so the label and MultiplayerGameController.Pot match the
            // shown stake each time the window opens.
            SetPotValue(PotIndex);
        }

        void OnDisable()
        {
            LastSource = MultiplayerMatchSource.none;
            if (TargetPlayer != null)
                TargetPlayer.SmallPhotoLoaded -= SetPlayerAvatar;
            TargetPlayer = null;
            MatchTpl = null;
            InviteTpl = null;
            if (CurrentCompetitor != null)
                CurrentCompetitor.SmallPhotoLoaded -= SetCompetitorAvatar;
            CurrentCompetitor = null;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Used for a random opponent: there is no player object, so the name comes as text and the
        /// default avatar is shown.
        /// </summary>
        public void SetWindow(string enemyName, MultiplayerMatchSource fromWhere)
        {
            LastSource = fromWhere;
            EnemyName.text = enemyName;
            EnemyAvatar.overrideSprite = DefaultAvatar;
        }

        public void SetWindow(UM_Player enemyPlayer, MultiplayerMatchSource fromWhere)
        {
            LastSource = fromWhere;
            SetCompetitorInfo(enemyPlayer);
        }

        public void SetWindow(UM_TBM_Match match, MultiplayerMatchSource fromWhere)
        {
            LastSource = fromWhere;
            MatchTpl   = match;
            // The rematch and active-match sources keep the match object for ButtonPlayHandler;
            // the name and photo come from the match's competitor.
            SetCompetitorInfo(MatchTpl.Competitor);
        }

        public void SetWindow(UM_TBM_Invite invite, MultiplayerMatchSource fromWhere)
        {
            LastSource = fromWhere;
            // Keeps the invite so Play can accept it; the inviter supplies the name and photo.
            InviteTpl = invite;
            SetCompetitorInfo(InviteTpl.Inviter);
        }

        private void SetCompetitorInfo(UM_Player currPlayer)
        {
            TargetPlayer = currPlayer;
            EnemyName.text = TargetPlayer.Name;
            // The photo arrives through this event, and SetPlayerAvatar removes the handler on its
            // first call.
            TargetPlayer.SmallPhotoLoaded += SetPlayerAvatar;
            TargetPlayer.LoadSmallPhoto();
        }
        private void SetCompetitorInfo(UM_TBM_Participant currParticipant)
        {
            CurrentCompetitor = currParticipant;
            EnemyName.text = CurrentCompetitor.DisplayName;
            CurrentCompetitor.SmallPhotoLoaded += SetCompetitorAvatar;
            CurrentCompetitor.LoadSmallPhoto();
        }

        private void SetPlayerAvatar(Texture2D photo)
        {
            Debug.Log("SetPlayerAvatar loaded" + photo);
            // The handler removes itself first, so repeated loads do not stack callbacks. With a
            // null photo, the previous sprite stays.
            TargetPlayer.SmallPhotoLoaded -= SetPlayerAvatar;
            if(photo != null)
            {
                EnemyAvatar.overrideSprite = Sprite.Create(photo,
                                                         new Rect(0, 0, photo.width, photo.height),
                                                         new Vector2(0.5f, 0.5f));
            }
        }
        private void SetCompetitorAvatar(Texture2D photo)
        {
            Debug.Log("SetCompetitorInfo loaded" + photo);
            CurrentCompetitor.SmallPhotoLoaded -= SetCompetitorAvatar;
            if(photo != null)
            {
                EnemyAvatar.overrideSprite = Sprite.Create(photo,
                                                         new Rect(0, 0, photo.width, photo.height),
                                                         new Vector2(0.5f, 0.5f));
            }
        }

        private void SetPotValue(int newPotIndex)
        {
            // Example: index 4 gives 900, and the same value goes to
            // MultiplayerGameController.Pot.
            PotValue = PotValues[newPotIndex];
            MultiplayerGameController.Pot = PotValue;

            if(PotValue == 0)
            {
                CoinsValueText.text = SA_Singleton<LocalizationController>.Instance.GetLocalizedString("free");
            }
            else
            {
                CoinsValueText.text = PotValue.ToString();
            }
        }

        public void ButtonLeftClick()
        {
            // Wraps around: pressing left at 0 (free) jumps to the last stake, 900.
            if (PotIndex == 0)
                PotIndex = PotValues.Length - 1;
            else
                PotIndex--;
            SetPotValue(PotIndex);
        }

        public void ButtonRightClick()
        {
            // Wraps the other way: pressing right at 900 returns to 0.
            if (PotIndex == PotValues.Length - 1)
                PotIndex = 0;
            else
                PotIndex++;
            SetPotValue(PotIndex);
        }

        void LoginPopUpHandler(int answer)
        {
            Debug.Log("+++ LoginPopUpHandler");
            // Only answer 1 starts a connection; any other answer does nothing here.
            if (answer == 1)
            {
                Singletone<ST_GameServiceManager>.Instance.Connect();
            }
        }


        public void ButtonPlayHandler()
        {
            // Without a connection, nothing is charged and no match starts. Android offers to
            // connect through LoginPopUpHandler, while iOS only shows a notice.
            if (!SA_Singleton<UM_GameServiceManager>.Instance.IsConnected)
            {
                if (Application.platform == RuntimePlatform.Android)
                    Singletone<PopUpController>.Instance.ShowPopUp(PopUp.please_login_android, LoginPopUpHandler);
                if (Application.platform == RuntimePlatform.IPhonePlayer)
                    Singletone<PopUpController>.Instance.ShowPopUp(PopUp.please_login_ios, null);
                return;

            }

            // ConsumeCoins decides whether the stake can be paid; if it returns false, nothing
            // else happens here. A free stake passes 0 coins.
            if (Singletone<MoneyController>.Instance.ConsumeCoins(PotValue))
            {
                MultiplayerGameController.ShowPreloader();

                switch (LastSource)
                {
                    case MultiplayerMatchSource.random: 
                        Debug.Log("Statring Random Match");
                        // No opponent IDs are passed for a random match.
                        MultiplayerGameController.FindMatch(null);
                        break;
                    case MultiplayerMatchSource.friend:
                        Debug.Log("Statring Match with Firend");
                        // Only the chosen friend's ID is passed.
                        MultiplayerGameController.FindMatch(new string[] { TargetPlayer.PlayerId });
                        break;
					case MultiplayerMatchSource.invite:
						Debug.Log("Accepting invite");
						TBM.Matchmaker.AcceptInvite(InviteTpl);
						break;
					case MultiplayerMatchSource.rematch:
						Debug.Log("Rematching the match");
						// Rematch runs before the old match is removed.
						MatchTpl.Rematch();
						MatchTpl.Remove();
						break;
					case MultiplayerMatchSource.activematch:
						Debug.Log("Starting active match");
						TBM.Matchmaker.LoadMatch(MatchTpl.Id);
						break;
					case MultiplayerMatchSource.fake:
						Debug.Log("Load Fake duel");						
						// The stake just consumed is added back, so this duel costs the player
						// nothing; then Track1 loads as a multiplayer game.
						Singletone<MoneyController>.Instance.AddMoney(PotValue, ST_MoneyRewardType.Cheat);
						Singletone<PlayerData>.Instance.MultiplayerGame = true;
                        SingletonePrefab<MultiplayerUIController>.Instance.HideMultiplayer();
                        SA_Singleton<LevelLoader>.Instance.LoadLevel(Scene.Track1);
						break;
                    default:
                        Debug.Log("Undefined information for match start");
                        break;
                }
            }
        }

        #endregion
    }
