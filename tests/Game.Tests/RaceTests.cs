/*
 * Drives whole races on Track1 through the test engine host. PlaceTrack loads the track and builds
 * its spawn point, start, checkpoint and finish triggers. Reach puts the bike on a named point and
 * fires its trigger, and Ride advances time in fixed 0.1 s frames. Each test then checks what the
 * game controller, the UI singletons, the track config and the money controller hold after starts,
 * finishes, crashes, helmets and pauses. Each test calls LoadConfigs first and ends by checking
 * that the host caught no exceptions.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class RaceTests : GameTest
	{
		/// What a track scene holds: the spawn point, the start, a checkpoint and the finish, then the game-play controller; runs until the bike has spawned.
		internal static GamePlayController PlaceTrack(string trackId)
		{
			Application.LoadLevel(trackId);
			EngineHost.Frame();
			// The spawn point sits at (0, 1, 0), and the first test checks that the spawned player
			// stands exactly there.
			new GameObject("SpawnPoint").transform.position = new Vector3(0f, 1f, 0f);
			EngineHost.Place("Start", typeof(BoxCollider), typeof(StartPointTriger)).transform.position = new Vector3(2f, 0f, 0f);
			// The checkpoint sits 3 units up, and after a crash the bike is put back at (50, 3.85,
			// 0), 0.85 above it.
			EngineHost.Place("CheckPoint", typeof(BoxCollider), typeof(CheckPointTriger)).transform.position = new Vector3(50f, 3f, 0f);
			EngineHost.Place("Finish", typeof(BoxCollider), typeof(FinishPointTriger)).transform.position = new Vector3(100f, 0f, 0f);
			EngineHost.Place<Camera>().tag = "MainCamera";
			GamePlayController game = EngineHost.Place<GamePlayController>();
			// The bool that RunUntil returns is ignored here, with 50 as its limit, so a bike that
			// never spawns only fails later, when the caller uses CurrentPlayer.
			RunUntil(() => game.CurrentPlayer != null, 50);
			return game;
		}

		/// The bike reaches a point: its trigger fires.
		internal static void Reach(GamePlayController game, string point)
		{
			GameObject go = GameObject.Find(point);
			// The bike is moved onto the point before the trigger message is sent. GameObject.Find
			// returns null for an unknown name, which would throw here.
			game.CurrentPlayer.bike.transform.position = go.transform.position;
			EngineHost.Send(go, "OnTriggerEnter", game.CurrentPlayer.bike.GetComponent<Collider>());
		}

		static void Ride(float seconds)
		{
			// Time advances in 0.1 s frames: Ride(10f) runs 100 frames and Ride(1.5f) runs 15. A
			// span that is not a multiple of 0.1 is rounded to the nearest frame count.
			EngineHost.Frames((int)Math.Round(seconds / 0.1f), 0.1f);
		}

		[Fact]
		public void FinishUnderThreeStarTimeGivesThreeStarsCoinsAndBestTime()
		{
			LoadConfigs();
			GamePlayController game = PlaceTrack("Track1");
			Assert.NotNull(game.CurrentPlayer);
			Assert.Equal(new Vector3(0f, 1f, 0f), game.CurrentPlayer.transform.position);

			// Start, then 10 s, the checkpoint, 10 s more and the finish: the race clock reads 20
			// s at the finish, and that becomes the best time.
			Reach(game, "Start");
			Assert.True(game.IsRaceStarted);
			Ride(10f);
			Reach(game, "CheckPoint");
			Ride(10f);
			Reach(game, "Finish");

			Assert.True(game.IsRaceFinished);
			TrackTemplate track = TracksConfig.Instance.GetTrackTemplate("Track1");
			Assert.Equal(3, game.Stats.EarnedStars);
			Assert.Equal(TrackState.Gold, track.State);
			// Default cash, three-star bonus and the cash of all three new stars.
			Assert.Equal(50 + 100 + 100 + 150 + 200, game.Stats.EarnedCash);
			// The wallet equals this race's earnings, so the player held no money before the race.
			Assert.Equal(game.Stats.EarnedCash, Singletone<MoneyController>.Instance.CurrentMoneyQuantity);
			// Ticks are converted to seconds, with 20 s being 200,000,000 ticks, and the check
			// allows one decimal place.
			Assert.Equal(20f, track.BestTimeInTicks / TimeSpan.TicksPerSecond, 1);
			NewWinScreen win = Singletone<GameUIController>.Instance.WinScreen.GetComponent<NewWinScreen>();
			Assert.True(win.gameObject.activeSelf);
			// The win screen's total is the same sum: 50 + 100 + 100 + 150 + 200 = 600.
			Assert.Equal("+600", win.TotalRewardLabel.text);
			// Finishing Track1 moves Track2 to Played.
			Assert.Equal(TrackState.Played, TracksConfig.Instance.GetTrackTemplate("Track2").State);
			// Both server packets, the finished-track report and the money reward, have to arrive
			// within the run limit.
			Assert.True(RunUntil(() => Received(WS_TrackFinished.PackId) && Received(WS_MoneyReward.PackId)));

			win.LoadNextLevel();
			Assert.True(RunUntil(() => EngineHost.LoadedLevels.Contains("Track2"), 300));
			// TestRace.Errors() is the message shown if the host caught any exception.
			Assert.True(EngineHost.Exceptions.Count == 0, TestRace.Errors());
		}


		[Fact]
		public void SlowerFinishGivesFewerStarsAndKeepsTheBetterBestTime()
		{
			LoadConfigs();
			TrackTemplate track = TracksConfig.Instance.GetTrackTemplate("Track1");
			// The track already has three stars and a 20 s best time before this 40 s run.
			track.State = TrackState.Gold;
			track.BestTimeInTicks = 20f * TimeSpan.TicksPerSecond;
			GamePlayController game = PlaceTrack("Track1");

			Reach(game, "Start");
			Ride(40f);
			Reach(game, "Finish");

			// The 40 s run earns one star, which the track already holds, so cash is just the
			// default 50.
			Assert.Equal(1, game.Stats.EarnedStars);
			Assert.Equal(TrackState.Gold, track.State);
			Assert.Equal(50, game.Stats.EarnedCash);
			Assert.False(game.Stats.IsNewRecord);
			Assert.Equal(20f, track.BestTimeInTicks / TimeSpan.TicksPerSecond, 1);
			// The label shows the kept 20 s best time, not this run's 40 s.
			Assert.Equal("20:00", Singletone<GameUIController>.Instance.WinScreen.GetComponent<NewWinScreen>().BestTimeLabel.text);
			Assert.True(EngineHost.Exceptions.Count == 0, TestRace.Errors());
		}

		[Fact]
		public void CrashShowsTheDiePanelAndRestartGoesBackToTheCheckpoint()
		{
			LoadConfigs();
			GamePlayController game = PlaceTrack("Track1");
			// The crash comes from these spikes being touched by a wheel collider parented under
			// the bike.
			GameObject spikes = EngineHost.Place("Spikes", typeof(BoxCollider), typeof(Spikes));
			Collider wheel = new GameObject("Wheel").AddComponent<SphereCollider>();
			wheel.transform.SetParent(game.CurrentPlayer.bike.transform, false);
			GameUIController ui = Singletone<GameUIController>.Instance;

			Reach(game, "Start");
			Ride(10f);
			Reach(game, "CheckPoint");
			// The crash comes 5 s after the checkpoint.
			Ride(5f);
			EngineHost.Send(spikes, "OnTriggerEnter", wheel);

			Assert.True(game.IsDead);
			Assert.True(ui.DiePanel.activeSelf);
			// Time runs at 0.3 while the die panel shows.
			Assert.Equal(0.3f, Time.timeScale);
			Player crashed = game.CurrentPlayer;

			ui.DiePanel.GetComponent<DiePanel>().ContinueTapped();
			// The restart spawns a new player object, so the wait ends once CurrentPlayer is no
			// longer the crashed one, with a limit of 10.
			RunUntil(() => game.CurrentPlayer != crashed, 10);

			Assert.False(game.IsDead);
			Assert.False(ui.DiePanel.activeSelf);
			Assert.Equal(new Vector3(50f, 3.85f, 0f), game.CurrentPlayer.transform.position);
			// The race clock goes back to the 10 s it read at the checkpoint, dropping the 5 s
			// after it, and the penalty label reads 1.
			Assert.Equal(10f, RaceTimer.Instance.GetCurrentGlobalTime(), 1);
			Assert.Equal("1", game.Stats.PenaltyTimeLossString);
			Assert.Equal(1f, Time.timeScale);
			// Three more seconds pass with the rider still alive, and one restart is counted.
			Ride(3f);
			Assert.False(game.IsDead);
			Assert.Equal(1, game.RestartsQuantity);
			Assert.True(EngineHost.Exceptions.Count == 0, TestRace.Errors());
		}

		[Fact]
		public void HelmetSurvivesTheFirstCrash()
		{
			LoadConfigs();
			// One helmet in the inventory makes the race UI show the helmet button.
			Singletone<InventoryController>.Instance.AddItemQuantity(ST_Item.Helmet, 1);
			GamePlayController game = PlaceTrack("Track1");
			GameUIController ui = Singletone<GameUIController>.Instance;
			Assert.True(ui.HelmetButton.gameObject.activeSelf);

			// Using the helmet takes the only one in the inventory and protects the rider.
			ui.UseHelmetClick();
			Assert.Equal(0, Singletone<InventoryController>.Instance.GetItemQuantity(ST_Item.Helmet));
			Assert.True(game.Rider.IsHelmetProtected);

			// The rider's head hits the ground.
			HeadController head = game.Rider.gameObject.AddComponent<HeadController>();
			Reach(game, "Start");
			// The first head hit comes while the rider is protected and leaves the rider alive.
			EngineHost.Send(head.gameObject, "OnCollisionEnter", new Collision());
			Assert.False(game.IsDead);
			Assert.False(ui.DiePanel.activeSelf);

			// After 15 frames of 0.1 s the protection has ended, and the same hit now kills.
			Ride(1.5f);
			Assert.False(game.Rider.IsHelmetProtected);
			EngineHost.Send(head.gameObject, "OnCollisionEnter", new Collision());
			Assert.True(game.IsDead);
			Assert.True(ui.DiePanel.activeSelf);

			// The helmet info the scene shows after a crash: its comic and popup hold the race until the popup is closed.
			EngineHost.Place<ShopPopUpEvent>().ShowHelmInfoPopUp();
			Assert.True(ComicsUIController.Instance.ComicsList.Single(c => c.ComicsName == Comics.Helmet).gameObject.activeSelf);
			Assert.Equal(0f, Time.timeScale);
			UnityEngine.Object.FindObjectOfType<PopUpUI>().OnButtonClick(0);
			Assert.Equal(1f, Time.timeScale);
			Assert.True(EngineHost.Exceptions.Count == 0, TestRace.Errors());
		}

		/// The tenth crash offers a helmet; once declined, closing the store later leaves the race at full speed.
		[Fact]
		public void DecliningTheHelmetOfferAtTheTenthCrashLeavesTheStoreAlone()
		{
			LoadConfigs();
			GamePlayController game = PlaceTrack("Track1");
			GameObject spikes = EngineHost.Place("Spikes", typeof(BoxCollider), typeof(Spikes));
			Reach(game, "Start");
			// Nine crashes are each followed by a restart. The tenth is not, so its helmet offer
			// stays open with time stopped.
			for (int i = 0; i < 10; i++)
			{
				EngineHost.Send(spikes, "OnTriggerEnter", game.CurrentPlayer.bike.GetComponent<Collider>());
				if (i < 9) game.RestartLevel();
			}
			Assert.Equal(0f, Time.timeScale);
			// Button 0 declines the offer, and time resumes at 0.5.
			UnityEngine.Object.FindObjectOfType<PopUpUI>().OnButtonClick(0);
			Assert.Equal(0.5f, Time.timeScale);
			game.RestartLevel();

			// Opening and then closing the helmet store after the declined offer brings time back
			// to 1.
			StoreUIController.Instance.ShowStore(StoreSections.helmets);
			StoreUIController.Instance.HideStore();
			Assert.Equal(1f, Time.timeScale);
			Assert.True(EngineHost.Exceptions.Count == 0, TestRace.Errors());
		}

		[Fact]
		public void PauseStopsTimeAndResumeRestoresIt()
		{
			LoadConfigs();
			GamePlayController game = PlaceTrack("Track1");
			GameUIController ui = Singletone<GameUIController>.Instance;
			Reach(game, "Start");
			// Five seconds run before the pause.
			Ride(5f);

			ui.Pause();
			Assert.True(ui.IsPaused);
			Assert.True(ui.GameMenu.activeSelf);
			// The menu's fade-in animation ends with this event.
			ui.GameMenu.GetComponent<GameMenu>().FreezeGame();
			// While the game is frozen, five more seconds of frames leave the race clock at 5 s.
			Ride(5f);
			Assert.Equal(0f, Time.timeScale);
			Assert.Equal(5f, RaceTimer.Instance.GetCurrentGlobalTime(), 1);

			ui.Play();
			Ride(5f);
			Assert.False(ui.IsPaused);
			Assert.Equal(1f, Time.timeScale);
			// Five more seconds after resuming bring the clock to 10 s, so the frozen span is not
			// counted.
			Assert.Equal(10f, RaceTimer.Instance.GetCurrentGlobalTime(), 1);

			// The menu's map button leaves the track.
			ui.GoMainMenu();
			// The Map level has to appear within the limit of 300.
			Assert.True(RunUntil(() => EngineHost.LoadedLevels.Contains("Map"), 300));
			Assert.True(EngineHost.Exceptions.Count == 0, TestRace.Errors());
		}
	}
}
