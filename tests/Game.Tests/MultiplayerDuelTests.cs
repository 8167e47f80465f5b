/*
 * Plays turn-based duels from the garage through TBM.Matchmaker. The flow covers opening the
 * multiplayer menu and its pot window, paying the pot, racing the duel's track, and submitting or
 * settling the result. StartGame loads the first level once per test, and OpenPotWindow and
 * OpenMenu build on it. RaceTheDuel races whatever track the game loaded and returns to the
 * garage, and RaceAfterTheOpponent writes an opponent's turn into a match before the player races
 * it. The tests read coins, the match list, PlayerData's duel counters and the loaded level, and
 * they expect a pot of 300 to be taken and a win to pay 600.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class MultiplayerDuelTests : GameTest
	{
		static void StartGame()
		{
			// Returns at once if a level is already loaded, so helpers that call it more than once
			// in a test start the game only once.
			if (EngineHost.LoadedLevels.Count > 0)
				return;
			EngineHost.Place<LandingSceneController>();
			RunUntil(() => EngineHost.LoadedLevels.Count > 0, 3000);
		}

		/// The start (configs, sign-in), then the garage's multiplayer menu and its pot window.
		static MultiplayerPotWindow OpenPotWindow()
		{
			StartGame();
			EngineHost.Place<Camera>().tag = "MainCamera";
			SingletonePrefab<MultiplayerUIController>.Instance.ShowMultiplayer();
			MultiplayerPotWindow window = EngineHost.Place<MultiplayerPotWindow>();
			EngineHost.Frame();
			return window;
		}

		[Fact]
		public void NewDuelTakesThePotAndStartsAMatchOnThePlayersTurn()
		{
			MultiplayerPotWindow window = OpenPotWindow();
			MoneyController.Instance.AddMoney(1000, ST_MoneyRewardType.Cheat);
			int coins = MoneyController.Instance.CurrentMoneyQuantity;
			int matches = TBM.Matchmaker.Matches.Count;
			window.SetWindow("Rival", MultiplayerMatchSource.random);
			EngineHost.Send(window.gameObject, "ButtonPlayHandler");
			// Waits up to 200 frames for a second level; the first is the one the start loaded.
			RunUntil(() => EngineHost.LoadedLevels.Count > 1, 200);

			// The pot of 300 is taken, one match is added with the local player to move, and a
			// track level is loaded.
			Assert.Equal(coins - 300, MoneyController.Instance.CurrentMoneyQuantity);
			Assert.Equal(matches + 1, TBM.Matchmaker.Matches.Count);
			UM_TBM_Match match = TBM.Matchmaker.Matches.Last();
			Assert.True(match.IsLocalPlayerTurn);
			Assert.True(PlayerData.Instance.MultiplayerGame);
			Assert.StartsWith("Track", Application.loadedLevelName);
		}

		[Fact]
		public void GarageButtonOpensTheMenuAndANewDuelStartsAMatch()
		{
			StartGame();
			EngineHost.Place<Camera>().tag = "MainCamera";
			EngineHost.Place<MultiplayerTutorialUI>();
			// A match is created so the Duels tab has a panel, and a friend is added so the
			// Friends tab has a row.
			TBM.Matchmaker.FindMatch(2, 2, null);
			UM_GameServiceManager.Instance.AddFriend("friend_1", "Friend");
			EngineHost.Place<GarageUIController>().ClickMultiplayerButton();
			EngineHost.Frame();
			MultiplayerUIController menu = MultiplayerUIController.Instance;
			Assert.True(menu.GetComponent<Animator>().GetBool("IsVisible"));
			MultiplayerSectionUI[] sections = menu.GetComponentsInChildren<MultiplayerSectionUI>(true);
			// The open section is the only section whose object is active; Single fails if none or
			// several are active.
			System.Func<MultiplayerSections> open = () => sections.Single(s => s.gameObject.activeSelf).Section;
			Assert.Equal(MultiplayerSections.NewGame, open());

			menu.GetComponentsInChildren<MultiplayerCheckButton>(true).Single(b => b.Section == MultiplayerSections.Duels).OnClickButton();
			EngineHost.Frame();
			Assert.Equal(MultiplayerSections.Duels, open());
			// Duels lists one panel per match.
			Assert.Equal(TBM.Matchmaker.Matches.Count, menu.GetComponentsInChildren<MultiplayerDuelPanel>().Length);
			menu.GetComponentsInChildren<MultiplayerCheckButton>(true).Single(b => b.Section == MultiplayerSections.Friends).OnClickButton();
			Assert.Equal(MultiplayerSections.Friends, open());
			Assert.Equal("Friend", menu.GetComponentInChildren<MultiplayerFriendPanel>().PlayerName.text);
			menu.GetComponentsInChildren<MultiplayerCheckButton>(true).Single(b => b.Section == MultiplayerSections.NewGame).OnClickButton();
			MoneyController.Instance.AddMoney(1000, ST_MoneyRewardType.Cheat);
			// Random play opens the pot panel, whose play button then pays the pot and loads a
			// track.
			menu.GetComponentInChildren<MultiplayerNewGame>().ButtonRandomHandler();
			Assert.Equal(MultiplayerSections.PotPanel, open());
			menu.GetComponentInChildren<MultiplayerPotWindow>().ButtonPlayHandler();
			RunUntil(() => EngineHost.LoadedLevels.Count > 1, 200);

			Assert.True(TBM.Matchmaker.Matches.Last().IsLocalPlayerTurn);
			Assert.StartsWith("Track", Application.loadedLevelName);
			Assert.Empty(EngineHost.Exceptions);
		}

		/// The window closed before the opponent's photo arrives, a friend's or a match competitor's: the photo comes to nothing.
		[Fact]
		public void ClosingThePotWindowBeforeThePhotoArrives()
		{
			MultiplayerPotWindow window = OpenPotWindow();
			window.SetWindow(new UM_Player("friend_1", "Friend"), MultiplayerMatchSource.friend);
			// The window is hidden right after SetWindow with the friend source, and two frames
			// run; the same is then done with an active match. No exception may follow either
			// case.
			window.gameObject.SetActive(false);
			EngineHost.Frames(2);
			Assert.Empty(EngineHost.Exceptions);

			TBM.Matchmaker.FindMatch(2, 2, null);
			window.gameObject.SetActive(true);
			window.SetWindow(TBM.Matchmaker.Matches.Last(), MultiplayerMatchSource.activematch);
			window.gameObject.SetActive(false);
			EngineHost.Frames(2);
			Assert.Empty(EngineHost.Exceptions);
		}

		[Fact]
		public void PotLargerThanTheCoinsIsRefused()
		{
			MultiplayerPotWindow window = OpenPotWindow();
			// One right click raises the pot to 500, more than the 400 coins given.
			window.ButtonRightClick();
			Assert.Equal(500, MultiplayerGameController.Pot);
			MoneyController.Instance.AddMoney(400, ST_MoneyRewardType.Cheat);
			int matches = TBM.Matchmaker.Matches.Count;
			window.SetWindow("Rival", MultiplayerMatchSource.random);
			EngineHost.Send(window.gameObject, "ButtonPlayHandler");
			EngineHost.Frame();

			// The play is refused: coins, matches and the multiplayer flag are unchanged, and no
			// track is loaded.
			Assert.Equal(400, MoneyController.Instance.CurrentMoneyQuantity);
			Assert.Equal(matches, TBM.Matchmaker.Matches.Count);
			Assert.False(PlayerData.Instance.MultiplayerGame);
			Assert.Single(EngineHost.LoadedLevels);
		}

		/// The bike reaches a point of the track scene: its trigger fires.
		static void Reach(GamePlayController game, string point)
		{
			GameObject go = GameObject.Find(point);
			// The bike is moved onto the point, and its collider is sent into the point's trigger.
			game.CurrentPlayer.bike.transform.position = go.transform.position;
			EngineHost.Send(go, "OnTriggerEnter", game.CurrentPlayer.bike.GetComponent<Collider>());
		}

		/// The duel's track scene (the level the game loaded), raced in the given seconds, then the win screen's finish button.
		static MultiplayerWinScreen RaceTheDuel(float seconds)
		{
			GamePlayController game = RaceTests.PlaceTrack(Application.loadedLevelName);
			EngineHost.Frames(3);
			Reach(game, "Start");
			// Runs seconds / 0.1 frames of 0.1 s each between Start and Finish, which is 300
			// frames for 30 s.
			EngineHost.Frames((int)System.Math.Round(seconds / 0.1f), 0.1f);
			Reach(game, "Finish");
			MultiplayerWinScreen screen = GameUIController.Instance.MultiplayerWinScreen.GetComponent<MultiplayerWinScreen>();
			screen.HandleFinishButtonclick();
			// Waits up to 300 frames for the garage to load.
			RunUntil(() => Application.loadedLevelName == "Garage", 300);
			return screen;
		}

		[Fact]
		public void FinishingTheRaceSubmitsTheTimeAndPassesTheTurn()
		{
			MultiplayerPotWindow window = OpenPotWindow();
			MoneyController.Instance.AddMoney(1000, ST_MoneyRewardType.Cheat);
			window.SetWindow("Rival", MultiplayerMatchSource.random);
			EngineHost.Send(window.gameObject, "ButtonPlayHandler");
			RunUntil(() => EngineHost.LoadedLevels.Count > 1, 200);
			UM_TBM_Match match = TBM.Matchmaker.Matches.Last();

			RaceTheDuel(30f);

			// After the race the turn is the opponent's and the match is still active. The match
			// data holds one entry, the local player's, with pot 300, a time of 30 and a replay.
			Assert.False(match.IsLocalPlayerTurn);
			Assert.Equal(UM_TBM_MatchStatus.Active, match.Status);
			MultiplayerReplayData sent = Assert.Single(new ST_TBM_MatchData(match).ParticipantsData);
			Assert.Equal(match.LocalParticipant.Playerid, sent.ParticipantID);
			Assert.Equal(300, sent.Pot);
			Assert.Equal(30f, sent.FinishTime, 1);
			Assert.NotEmpty(sent.RawData);
		}

		/// The opponent has raced the duel first (the multiplayer tutorial's ghost, 45 s on Track1) and the player opens it from the duel list.
		static UM_TBM_Match RaceAfterTheOpponent(float seconds, out MultiplayerWinScreen screen)
		{
			StartGame();
			MoneyController.Instance.AddMoney(1000, ST_MoneyRewardType.Cheat);
			TBM.Matchmaker.FindMatch(2, 2, null);
			UM_TBM_Match match = TBM.Matchmaker.Matches.Last();
			ST_TBM_MatchData opponent = new ST_TBM_MatchData(match);
			// The opponent's entry holds the competitor's id, a pot of 300 and the multiplayer
			// tutorial's ghost as replay; TakeTurn then hands the turn to the local participant.
			opponent.SetReplay(new MultiplayerReplayData(match.Competitor.Playerid, 300, new GhostReplayData(ResourcesManager.LoadText("MultiplayerTutorial").bytes)));
			match.TakeTurn(opponent.GetBytes(), match.LocalParticipant);

			MultiplayerPotWindow window = OpenPotWindow();
			window.SetWindow(match, MultiplayerMatchSource.activematch);
			EngineHost.Send(window.gameObject, "ButtonPlayHandler");
			// Waits up to 200 frames for Track1.
			RunUntil(() => Application.loadedLevelName == "Track1", 200);
			screen = RaceTheDuel(seconds);
			// A duel panel is placed after the race and initialised with the match.
			EngineHost.Place<MultiplayerDuelPanel>().InitWithMatch(match);
			return match;
		}

		[Fact]
		public void FasterThanTheOpponentWinsThePotAndCountsAWin()
		{
			MultiplayerWinScreen screen;
			UM_TBM_Match match = RaceAfterTheOpponent(30f, out screen);
			// 30 s against 45 s is a win, shown as "30:00" and "45:00". Coins are 1000 − 300 + 600
			// = 1300, and the one win starts a streak of 1.
			Assert.Equal("30:00", screen.PlayerLeftTime.text);
			Assert.Equal("45:00", screen.PlayerRightTime.text);
			Assert.Equal(UM_TBM_Outcome.Won, match.LocalParticipant.Outcome);
			Assert.Equal(1000 - 300 + 600, MoneyController.Instance.CurrentMoneyQuantity);
			Assert.Equal(1, PlayerData.Instance.MultiplpayerWins);
			Assert.Equal(1, PlayerData.Instance.MultiplpayerCurrentWinStreak);
			Assert.Equal(0, PlayerData.Instance.MultiplpayerLosses);
		}

		[Fact]
		public void SlowerThanTheOpponentCountsALoss()
		{
			MultiplayerWinScreen screen;
			UM_TBM_Match match = RaceAfterTheOpponent(60f, out screen);
			// 60 s against 45 s is a loss; the pot of 300 is gone, leaving 700.
			Assert.Equal(UM_TBM_Outcome.Lost, match.LocalParticipant.Outcome);
			Assert.Equal(1000 - 300, MoneyController.Instance.CurrentMoneyQuantity);
			Assert.Equal(0, PlayerData.Instance.MultiplpayerWins);
			Assert.Equal(1, PlayerData.Instance.MultiplpayerLosses);
		}

		/// The garage's multiplayer button (the start has run).
		static MultiplayerUIController OpenMenu()
		{
			EngineHost.Place<Camera>().tag = "MainCamera";
			EngineHost.Place<MultiplayerTutorialUI>();
			EngineHost.Place<GarageUIController>().ClickMultiplayerButton();
			EngineHost.Frame();
			return MultiplayerUIController.Instance;
		}

		static void ClickTab(MultiplayerUIController menu, MultiplayerSections section)
		{
			menu.GetComponentsInChildren<MultiplayerCheckButton>(true).Single(b => b.Section == section).OnClickButton();
			EngineHost.Frame();
		}

		/// The section of the multiplayer menu that is open.
		static MultiplayerSections OpenSection()
		{
			return MultiplayerUIController.Instance.GetComponentsInChildren<MultiplayerSectionUI>(true).Single(s => s.gameObject.activeSelf).Section;
		}

		[Fact]
		public void StatsTabShowsTheDuelStats()
		{
			MultiplayerWinScreen screen;
			RaceAfterTheOpponent(30f, out screen);
			MultiplayerUIController menu = OpenMenu();
			ClickTab(menu, MultiplayerSections.Stats);

			Assert.Equal(MultiplayerSections.Stats, OpenSection());
			MultiplayerStatsPanel stats = menu.GetComponentInChildren<MultiplayerStatsPanel>();
			// After one won duel the panel shows 1 win, 0 losses, 600 coins earned, a streak of 1,
			// and the current bike as favourite.
			Assert.Equal("1", stats.Wins.text);
			Assert.Equal("0", stats.Losses.text);
			Assert.Equal("600", stats.CoinsEarned.text);
			Assert.Equal("1", stats.WinStreak.text);
			Assert.Equal(BikesConfig.Instance.GetBikeTemplate(PlayerData.Instance.CurrentBikeId).Name, stats.FavouriteBike.text);
			// Only exceptions whose stack trace mentions Multiplayer fail this test.
			Assert.DoesNotContain(EngineHost.Exceptions, e => e.StackTrace.Contains("Multiplayer"));
		}

		[Fact]
		public void FriendsInviteShowsInTheDuelListAndAcceptingItOpensTheMatch()
		{
			StartGame();
			UM_GameServiceManager.Instance.AddFriend("friend_1", "Friend");
			// An invitation from the friend added above.
			TBM.Matchmaker.Invitations.Add(new UM_TBM_Invite(new GP_Invite("invite_1", new GP_Participant("friend_1", "Friend"))));
			MultiplayerUIController menu = OpenMenu();
			ClickTab(menu, MultiplayerSections.Duels);
			MultiplayerDuelPanel invite = menu.GetComponentsInChildren<MultiplayerDuelPanel>().Single(p => p.PlayerName.text == "Friend");
			Assert.True(invite.IsFriend.activeSelf);
			MoneyController.Instance.AddMoney(1000, ST_MoneyRewardType.Cheat);
			int coins = MoneyController.Instance.CurrentMoneyQuantity;
			// Accepting opens the pot panel. Playing then removes the invitation, makes a match
			// against friend_1 with the local player to move, and takes 300 coins.
			invite.PlayClickHandler();
			Assert.Equal(MultiplayerSections.PotPanel, OpenSection());
			menu.GetComponentInChildren<MultiplayerPotWindow>().ButtonPlayHandler();
			RunUntil(() => EngineHost.LoadedLevels.Count > 1, 200);

			Assert.Empty(TBM.Matchmaker.Invitations);
			UM_TBM_Match match = TBM.Matchmaker.Matches.Last();
			Assert.Equal("friend_1", match.Competitor.Playerid);
			Assert.True(match.IsLocalPlayerTurn);
			Assert.Equal(coins - 300, MoneyController.Instance.CurrentMoneyQuantity);
			Assert.True(PlayerData.Instance.MultiplayerGame);
			Assert.StartsWith("Track", Application.loadedLevelName);
			Assert.Empty(EngineHost.Exceptions);
		}

		[Fact]
		public void AFriendWithNoPlayerRecordLeavesNoGapInTheFriendsList()
		{
			StartGame();
			// An id is put in the friends list with no player added for it.
			UM_GameServiceManager.Instance.FriendsList.Add("friend_gone");
			UM_GameServiceManager.Instance.AddFriend("friend_1", "Friend");
			MultiplayerUIController menu = OpenMenu();
			ClickTab(menu, MultiplayerSections.Friends);

			MultiplayerFriendPanel row = Assert.Single(menu.GetComponentsInChildren<MultiplayerFriendPanel>());
			// Only the real friend gets a row, placed at y 0 as the first row.
			Assert.Equal(0f, row.GetComponent<RectTransform>().anchoredPosition.y);
		}

		[Fact]
		public void RematchOfAnEndedDuelOpensTheNewMatchAndRemovesTheOldOne()
		{
			StartGame();
			TBM.Matchmaker.FindMatch(2, 2, null);
			UM_TBM_Match old = TBM.Matchmaker.Matches.Last();
			// The old match is finished as a win before the menu opens.
			old.Finish(new ST_TBM_MatchData(old).GetBytes(), UM_TBM_Outcome.Won);
			MoneyController.Instance.AddMoney(1000, ST_MoneyRewardType.Cheat);
			MultiplayerUIController menu = OpenMenu();
			ClickTab(menu, MultiplayerSections.Duels);
			menu.GetComponentsInChildren<MultiplayerDuelPanel>().Single(p => p.PlayerName.text == TBM_LocalMatchmaker.LocalOpponentName).PlayClickHandler();
			menu.GetComponentInChildren<MultiplayerPotWindow>().ButtonPlayHandler();
			RunUntil(() => EngineHost.LoadedLevels.Count > 1, 200);

			// After playing from the old duel's panel, only the new match remains, against the
			// same competitor.
			Assert.DoesNotContain(old, TBM.Matchmaker.Matches);
			UM_TBM_Match match = TBM.Matchmaker.Matches.Single();
			Assert.Equal(old.Competitor.Playerid, match.Competitor.Playerid);
			Assert.True(match.IsLocalPlayerTurn);
			Assert.StartsWith("Track", Application.loadedLevelName);
			Assert.Empty(EngineHost.Exceptions);
		}

		[Fact]
		public void InviteTabFacebookButtonLogsInFirst()
		{
			StartGame();
			MultiplayerUIController menu = OpenMenu();
			menu.GetComponentInChildren<MultiplayerNewGame>().ButtonInviteHandler();
			Assert.Equal(MultiplayerSections.InvitePanel, OpenSection());
			MultiplayerInvitePanel invite = menu.GetComponentInChildren<MultiplayerInvitePanel>();
			// The first press logs in to Facebook, and the test waits up to 50 frames for it. It
			// then presses again while logged in and presses the native invite button.
			invite.ButtonFacebookHandler();
			RunUntil(() => PlayerData.Instance.FacebookWasLogined, 50);
			Assert.True(NonMonoSingleton<ST_Facebook>.Instance.IsLoggedIn);
			invite.ButtonFacebookHandler();
			invite.ButtonNativeHandler();
			Assert.Empty(EngineHost.Exceptions);
		}

		[Fact]
		public void DuringTheTutorialTheMenuOffersOnlyTheFakeDuelWhichEndsTheTutorial()
		{
			StartGame();
			PlayerData.Instance.TutorialMultiplayerState = MultiplayerTutorialState.InProgress;
			TBM.Matchmaker.FindMatch(2, 2, null);
			MultiplayerUIController menu = OpenMenu();
			// During the tutorial the menu opens on Duels with its pointer shown, and clicking the
			// Friends tab does not leave Duels.
			Assert.Equal(MultiplayerSections.Duels, OpenSection());
			Assert.True(MultiplayerTutorialUI.Instance.DuelPointer.activeSelf);
			ClickTab(menu, MultiplayerSections.Friends);
			Assert.Equal(MultiplayerSections.Duels, OpenSection());
			// The menu shows a single duel panel, the fake one, even though a real match was made
			// above.
			MultiplayerDuelPanel fake = Assert.Single(menu.GetComponentsInChildren<MultiplayerDuelPanel>());
			fake.PlayClickHandler();
			Assert.Equal(MultiplayerSections.PotPanel, OpenSection());
			Assert.True(MultiplayerTutorialUI.Instance.PotPointer.activeSelf);
			MoneyController.Instance.AddMoney(1000, ST_MoneyRewardType.Cheat);
			int coins = MoneyController.Instance.CurrentMoneyQuantity;
			int matches = TBM.Matchmaker.Matches.Count;
			menu.GetComponentInChildren<MultiplayerPotWindow>().ButtonPlayHandler();
			RunUntil(() => EngineHost.LoadedLevels.Count > 1, 200);

			Assert.Equal("Track1", Application.loadedLevelName);
			Assert.True(PlayerData.Instance.MultiplayerGame);
			// The fake duel takes no pot and loads Track1.
			Assert.Equal(coins, MoneyController.Instance.CurrentMoneyQuantity);
			MultiplayerWinScreen screen = RaceTheDuel(30f);

			// A 30 s race wins the fake duel: 600 coins are paid, no match is added, the tutorial
			// is ended and the garage is loaded.
			Assert.True(screen.IsFakeWin);
			Assert.Equal(coins + 600, MoneyController.Instance.CurrentMoneyQuantity);
			Assert.Equal(matches, TBM.Matchmaker.Matches.Count);
			Assert.Equal(MultiplayerTutorialState.Ended, PlayerData.Instance.TutorialMultiplayerState);
			Assert.Equal("Garage", Application.loadedLevelName);
			Assert.DoesNotContain(EngineHost.Exceptions, e => e.StackTrace.Contains("Multiplayer"));
		}
	}
}
