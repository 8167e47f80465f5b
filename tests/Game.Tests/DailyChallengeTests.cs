/*
 * These tests play the daily challenge from the garage's race button into a TrackDaily scene and
 * check its reward, its efforts and its wait. PlaceDailyTrackOnLoad hooks EngineHost.SceneLoaded
 * so that, when a TrackDaily scene loads, the spawn, start, finish, camera and a daily-mode
 * game-play controller are created. RaceButton presses GoOnTrack and waits until that controller
 * has a player. Races are driven with RaceTests.Reach at start and finish, and losses come from
 * the Spikes trigger and the die panel's continue. The second half of the wait test runs on
 * emptied PlayerPrefs after EngineHost.Reset.
 */
using System;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class DailyChallengeTests : GameTest
	{
		/// What a TrackDaily scene holds: the track's points and the game-play controller ticked for daily mode.
		static void PlaceDailyTrackOnLoad()
		{
			EngineHost.SceneLoaded += scene =>
			{
				// Other scenes are ignored. The handler stays subscribed for the rest of the test.
				if (!scene.StartsWith("TrackDaily")) return;
				new GameObject("SpawnPoint");
				EngineHost.Place("Start", typeof(BoxCollider), typeof(StartPointTriger)).transform.position = new Vector3(2f, 0f, 0f);
				EngineHost.Place("Finish", typeof(BoxCollider), typeof(FinishPointTriger)).transform.position = new Vector3(100f, 0f, 0f);
				EngineHost.Place<Camera>();
				EngineHost.Place("GamePlay", go => go.GetComponent<GamePlayController>().IsDailyMode = true, typeof(GamePlayController));
			};
		}

		static GamePlayController RaceButton()
		{
			PlaceDailyTrackOnLoad();
			EngineHost.Place<Camera>();
			DailyChallengeController garage = EngineHost.Place<DailyChallengeController>();
			EngineHost.Frame();
			garage.GoOnTrack();
			// The wait's result is not asserted here. The callers check the scene and the player
			// themselves.
			RunUntil(() => Singletone<GamePlayController>.HasInstance && Singletone<GamePlayController>.Instance.CurrentPlayer != null, 300);
			return Singletone<GamePlayController>.Instance;
		}

		[Fact]
		public void WinningTheDayPaysTheRewardAndStartsTheWait()
		{
			LoadConfigs();
			GamePlayController game = RaceButton();
			Assert.Equal("TrackDaily1", Application.loadedLevelName);
			Assert.True(game.IsDailyMode);
			Assert.NotNull(game.CurrentPlayer);

			RaceTests.Reach(game, "Start");
			// Time passes on the track between crossing the start and the finish.
			EngineHost.Frames(100, 0.1f);
			RaceTests.Reach(game, "Finish");
			EngineHost.Frame();

			Assert.True(Singletone<GameUIController>.Instance.DailyWinScreen.activeSelf);
			Assert.Equal(500, Singletone<MoneyController>.Instance.CurrentMoneyQuantity);
			Assert.Equal(1, Singletone<PlayerData>.Instance.DailyChallengeProgress);
			// The win stamps LastChallengeDate with the current time, within a minute.
			Assert.True((DateTime.Now - Singletone<PlayerData>.Instance.LastChallengeDate).TotalMinutes < 1);
			Assert.Equal("+500", Singletone<GameUIController>.Instance.DailyWinScreen.GetComponent<DailyWinScreen>().TotalRewardLabel.text);
		}

		[Fact]
		public void LastEffortLostStopsTheRaceAndCoinsRestoreIt()
		{
			LoadConfigs();
			Singletone<PlayerData>.Instance.DailyChallengeProgressEfforts = 1;
			// With one effort and 250 coins, the restore costs 200. That leaves 50 coins and three
			// efforts.
			Singletone<MoneyController>.Instance.AddMoney(250, ST_MoneyRewardType.Cheat);
			GamePlayController game = RaceButton();
			GameUIController ui = Singletone<GameUIController>.Instance;
			Assert.Equal("1", ui.InGameEffortsText.text);
			GameObject spikes = EngineHost.Place("Spikes", typeof(BoxCollider), typeof(Spikes));
			Collider wheel = new GameObject("Wheel").AddComponent<SphereCollider>();

			RaceTests.Reach(game, "Start");
			EngineHost.Send(spikes, "OnTriggerEnter", wheel);
			// Continuing after the death uses the last effort. The counter reads 0, the race stops
			// with timeScale 0, and the no-efforts popup opens.
			ui.DiePanel.GetComponent<DiePanel>().ContinueTapped();
			EngineHost.Frames(3);

			Assert.Equal("0", ui.InGameEffortsText.text);
			Assert.Equal(0f, Time.timeScale);
			Assert.Equal(1, Singletone<PlayerData>.Instance.DailyChallengeCurrentProgressCounter);

			// The popup's "restore" button.
			int loads = EngineHost.LoadedLevels.Count;
			UnityEngine.Object.FindObjectOfType<PopUpUI>().OnButtonClick(1);
			Assert.Equal(50, Singletone<MoneyController>.Instance.CurrentMoneyQuantity);
			Assert.Equal(3, Singletone<PlayerData>.Instance.DailyChallengeProgressEfforts);
			Assert.True(RunUntil(() => EngineHost.LoadedLevels.Count > loads, 300));
			Assert.Equal("TrackDaily1", Application.loadedLevelName);
		}

		[Fact]
		public void TheNoEffortsPopupsVideoRestartsTheDayOnce()
		{
			LoadConfigs();
			bool ads = false;
			ST_WebServerManager.PackageReceived += id => ads |= id == "GetAdds";
			ST_AdMediationController.Instance.Initialize();
			RunUntil(() => ads);
			Singletone<PlayerData>.Instance.DailyChallengeProgressEfforts = 1;
			GamePlayController game = RaceButton();
			GameObject spikes = EngineHost.Place("Spikes", typeof(BoxCollider), typeof(Spikes));
			RaceTests.Reach(game, "Start");
			EngineHost.Send(spikes, "OnTriggerEnter", new GameObject("Wheel").AddComponent<SphereCollider>());
			Singletone<GameUIController>.Instance.DiePanel.GetComponent<DiePanel>().ContinueTapped();
			EngineHost.Frames(3);

			int loads = EngineHost.LoadedLevels.Count;
			UnityEngine.Object.FindObjectOfType<PopUpUI>().OnButtonClick(0);
			EngineHost.Frames(100);
			// Exactly one level load follows the video's button, even after 100 frames.
			Assert.Equal(loads + 1, EngineHost.LoadedLevels.Count);
			Assert.Equal("TrackDaily1", Application.loadedLevelName);
		}

		[Fact]
		public void NextChallengeStaysClosedUntilTheWaitEnds()
		{
			LoadConfigs();
			Singletone<PlayerData>.Instance.DailyChallengeProgress = 1;
			// After 60 minutes the wait is still running, so the race button is hidden and the
			// timer shown.
			Singletone<PlayerData>.Instance.LastChallengeDate = DateTime.Now.AddMinutes(-60);
			EngineHost.Place<Camera>();
			DailyChallengeController garage = EngineHost.Place<DailyChallengeController>();
			EngineHost.Frames(15, 0.1f);
			Assert.False(garage.ButtonRace.activeSelf);
			Assert.True(garage.TimerText.gameObject.activeSelf);

			EngineHost.Reset();
			// Reset and DeleteAll start the second half from empty saved data.
			PlayerPrefs.DeleteAll();
			LoadConfigs();
			Singletone<PlayerData>.Instance.DailyChallengeProgress = 1;
			// 1441 minutes is one past a full day of 1440. The wait has ended, so the race button
			// returns and the timer hides.
			Singletone<PlayerData>.Instance.LastChallengeDate = DateTime.Now.AddMinutes(-1441);
			garage = EngineHost.Place<DailyChallengeController>();
			EngineHost.Frames(15, 0.1f);
			Assert.True(garage.ButtonRace.activeSelf);
			Assert.False(garage.TimerText.gameObject.activeSelf);
		}
	}
}
