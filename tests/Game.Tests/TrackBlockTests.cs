/*
 * Xunit tests of track blocks and the map: a block opening on stars after a race, a block bought
 * with coins, the block list and map screens, the way back to the garage, and the map's
 * leaderboard. Each test loads the configs, then sets track states on TracksConfig templates and
 * fields on PlayerData. Only after that does it place scene objects through EngineHost, because
 * the placed controllers read that state when they run. Tests then click buttons and check texts,
 * PlayerPrefs values and the levels loaded.
 */
using System;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class TrackBlockTests : GameTest
	{
		[Fact]
		public void EnoughStarsAfterARaceOpenTheNextBlock()
		{
			LoadConfigs();
			// Together with the stars from finishing Track3, these two states bring the total to
			// 8. That is above the 6 stars the desert lock shows as needed.
			TracksConfig.Instance.GetTrackTemplate("Track1").State = TrackState.Gold;
			TracksConfig.Instance.GetTrackTemplate("Track2").State = TrackState.Silver;
			GamePlayController game = RaceTests.PlaceTrack("Track3");
			Assert.False(Singletone<UnlockController>.Instance.IsBlockUnlocked("desert"));

			RaceTests.Reach(game, "Start");
			EngineHost.Frames(100, 0.1f);
			RaceTests.Reach(game, "Finish");

			Assert.Equal(8, Singletone<PlayerData>.Instance.StarsCount);
			Assert.True(Singletone<UnlockController>.Instance.IsBlockUnlocked("desert"));
			// The unlock is stored in PlayerPrefs under "TRACK_BLOCK" followed by the block id.
			Assert.Equal(1, PlayerPrefs.GetInt("TRACK_BLOCKdesert"));

			// The "next block unlocked" popup's play button starts the block's first track.
			UnityEngine.Object.FindObjectOfType<PopUpUI>().OnButtonClick(-1);
			Assert.True(RunUntil(() => EngineHost.LoadedLevels.Contains("Track4"), 300));
		}

		[Fact]
		public void BlockShortOfStarsStaysLockedUntilBoughtWithCoins()
		{
			LoadConfigs();
			EngineHost.Place<Camera>();
			// blockId is set in the placement callback so the lock knows its block before its
			// first frame. The first frame then shows 0 of 6 stars and a price of 5000.
			BlockLockMapUI lockUI = EngineHost.Place("DesertLock", go => go.GetComponent<BlockLockMapUI>().blockId = "desert", typeof(BlockLockMapUI)).GetComponent<BlockLockMapUI>();
			EngineHost.Frame();
			Assert.Equal("0/6", lockUI.startCount.text);
			Assert.Equal("5000", lockUI.unlockPrice.text);

			// The message is sent with no coins added, so the unlock is refused. The store opens
			// and the lock stays visible.
			EngineHost.Send(lockUI.gameObject, "UnlockBlock");
			Assert.False(Singletone<UnlockController>.Instance.IsBlockUnlocked("desert"));
			Assert.NotNull(UnityEngine.Object.FindObjectOfType<StoreUIController>());
			Assert.True(lockUI.gameObject.activeSelf);

			Singletone<MoneyController>.Instance.AddMoney(6000, ST_MoneyRewardType.Cheat);
			lockUI.UnlockBlock();
			Assert.True(Singletone<UnlockController>.Instance.IsBlockUnlocked("desert"));
			// 0 + 6000 - 5000 = 1000, so the balance right after LoadConfigs is 0. A successful
			// unlock hides both the lock and its MapSection.
			Assert.Equal(1000, Singletone<MoneyController>.Instance.CurrentMoneyQuantity);
			Assert.False(lockUI.gameObject.activeSelf);
			Assert.False(lockUI.MapSection.activeSelf);
		}

		[Fact]
		public void MapShowsStarsLocksClosedTracksAndRacesTheSelectedOne()
		{
			LoadConfigs();
			TracksConfig.Instance.GetTrackTemplate("Track1").State = TrackState.Gold;
			// Track1 at Gold, Track2 only Played, and Track3 left in its default state give the
			// map one point of each look.
			TracksConfig.Instance.GetTrackTemplate("Track2").State = TrackState.Played;
			Singletone<PlayerData>.Instance.LastPlayedTrackId = "Track1";
			EngineHost.Place<Camera>();
			TrackBlocksUIController blocks = EngineHost.Place<TrackBlocksUIController>();
			EngineHost.Frame();
			TracKBlockButtonUI forest = blocks.Content.GetComponentsInChildren<TracKBlockButtonUI>()[0];
			Assert.Equal(2, blocks.Content.GetComponentsInChildren<TracKBlockButtonUI>().Length);
			// When the Map level loads, this handler places the map's camera and controller,
			// adding the Animator that the info panel needs. Other levels are ignored.
			EngineHost.SceneLoaded += scene =>
			{
				if (scene != "Map") return;
				EngineHost.Place<Camera>();
				EngineHost.Place("Map", go => go.GetComponent<MapUIController>().trackInfoPanel.gameObject.AddComponent<Animator>(), typeof(AudioSource), typeof(MapUIController));
			};

			forest.OnClick();
			Assert.True(RunUntil(() => UnityEngine.Object.FindObjectOfType<MapUIController>() != null, 300));
			EngineHost.Frame();
			Assert.Equal("forest", Singletone<PlayerData>.Instance.CurrentTrackBlock);
			TrackPointUIController[] points = UnityEngine.Object.FindObjectsOfType<TrackPointUIController>();
			TrackPointUIController track1 = Array.Find(points, p => p.TrackId == "Track1");
			TrackPointUIController track2 = Array.Find(points, p => p.TrackId == "Track2");
			TrackPointUIController track3 = Array.Find(points, p => p.TrackId == "Track3");
			// Gold lights the third star, Played lights none, and the unopened Track3 shows its
			// default image.
			Assert.True(track1.star3.enabled);
			Assert.False(track2.star1.enabled);
			Assert.True(track3.defaultImage.enabled);
			Assert.False(track3.activeImage.enabled);

			MapUIController map = UnityEngine.Object.FindObjectOfType<MapUIController>();
			// Clicking the closed Track3 leaves the selection on Track1, the last one played. The
			// open Track2 can be selected, and its label is compared ignoring case.
			track3.OnTrackPointClick();
			Assert.Equal("Track1", map.SelectedPoint.TrackId);
			track2.OnTrackPointClick();
			Assert.Equal("Track2", map.SelectedPoint.TrackId);
			Assert.Equal("track 2", map.trackInfoPanel.levelLabel.text.ToLower());

			map.RaceButtonClick();
			Assert.True(RunUntil(() => EngineHost.LoadedLevels.Contains("Track2"), 300));
		}

		[Fact]
		public void BackFromTheBlocksReachesTheGarage()
		{
			LoadConfigs();
			EngineHost.Place<Camera>().tag = "MainCamera";
			// BackButtonClick is called on the blocks screen as soon as it is placed, before any
			// frame, and the test waits, bounded by 300, for Garage to load.
			EngineHost.Place<TrackBlocksUIController>().BackButtonClick();
			Assert.True(RunUntil(() => Application.loadedLevelName == "Garage", 300));
		}

		[Fact]
		public void MapShowsTheTracksLeaderboardWithThePlayersRecord()
		{
			LoadConfigs();
			// The desert block's map, opened on its last track.
			Singletone<PlayerData>.Instance.CurrentTrackBlock = "desert";
			Singletone<PlayerData>.Instance.LastPlayedTrackId = "Track11";
			TracksConfig.Instance.GetTrackTemplate("Track11").State = TrackState.Played;
			// What a finish under 20 s submits.
			Singletone<ST_GameServiceManager>.Instance.SubmitResult(TracksConfig.Instance.GetTrackTemplate("Track11"), 20000);

			EngineHost.Place<Camera>();
			PlayerInfoUIController[] rows = new PlayerInfoUIController[6];
			for (int i = 0; i < rows.Length; i++)
				rows[i] = EngineHost.Place<PlayerInfoUIController>();
			EngineHost.Place("Map", go =>
			{
				MapUIController map = go.GetComponent<MapUIController>();
				map.trackInfoPanel.gameObject.AddComponent<Animator>();
				// The six rows are handed to the map before its first frame, so the leaderboard
				// fills them.
				map._playerInfoUIControllers = rows;
			}, typeof(AudioSource), typeof(MapUIController));
			// The wait's result is not asserted; the checks that follow fail if the row stays
			// empty.
			RunUntil(() => rows[0].playerTime.text.Length > 0, 100);

			// The row shows the player's name cut to 8 characters with "..." added. The check
			// strips "..." and compares it with the name's first min(8, length) characters.
			Assert.Equal(UM_GameServiceManager.Instance.Player.Name.Substring(0, Math.Min(8, UM_GameServiceManager.Instance.Player.Name.Length)), rows[0].playerName.text.Replace("...", ""));
			Assert.Equal("00:20:0", rows[0].playerTime.text);
			Assert.Equal("1", rows[0].playerPosition.text);
			// The only record is the player's own, so the second row is hidden.
			Assert.False(rows[1].gameObject.activeSelf);
		}
	}
}
