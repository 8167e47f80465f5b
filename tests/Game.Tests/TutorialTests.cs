/*
 * Xunit tests of the tutorials: the Tutorial1 scene built by hand, the need-upgrade stop on a
 * track, a stage's tutor point, the multiplayer tutorial's garage pointers, and the upgrade
 * platform. Trigger points are placed at x positions along the track. Reach moves the bike onto a
 * point and sends OnTriggerEnter with the bike's collider, so a test steps through a level in
 * order without riding it. Progress is checked through PlayerData fields, Time.timeScale, UI
 * panels and the levels loaded.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class TutorialTests : GameTest
	{
		/// <summary>
		/// Each point has a BoxCollider and a trigger of type T at (x, 0, 0); the method returns
		/// the trigger.
		/// </summary>
		static BasePointTriger Point<T>(string name, float x) where T : BasePointTriger
		{
			GameObject go = EngineHost.Place(name, typeof(BoxCollider), typeof(T));
			go.transform.position = new Vector3(x, 0f, 0f);
			return go.GetComponent<T>();
		}

		/// The bike reaches a point of the tutorial scene: its trigger fires.
		static void Reach(BasePointTriger point)
		{
			Player player = GamePlayController.Instance.CurrentPlayer;
			// The bike is moved onto the point before the message is sent, so a handler that reads
			// the bike's position finds it there.
			player.bike.transform.position = point.transform.position;
			EngineHost.Send(point.gameObject, "OnTriggerEnter", player.bike.GetComponent<Collider>());
		}

		/// What the Tutorial1 scene holds: the camera, the spawn point, the move checkpoints, the tilt checkpoint and
		/// the finish, the game-play controller in tutorial mode and the tutor.
		static TutorController PlaceTutorial()
		{
			Application.LoadLevel("Tutorial1");
			EngineHost.Frame();
			new GameObject("SpawnPoint");
			EngineHost.Place<GamePlayController>(g => g.IsTutorialMode = true);
			GamePlayCamera camera = EngineHost.Place("Main Camera", typeof(Camera), typeof(GamePlayCamera)).GetComponent<GamePlayCamera>();
			camera.tag = "MainCamera";
			// The move points stand at x 20 and 40, and the tilt point and finish at 60 and 100.
			BasePointTriger[] moves = { Point<CheckPointTriger>("Move1", 20f), Point<CheckPointTriger>("Move2", 40f) };
			BasePointTriger[] tilts = { Point<CheckPointTriger>("Tilt", 60f), Point<FinishPointTriger>("Finish", 100f) };
			GameObject start = EngineHost.Place("StartPoint", typeof(MeshRenderer));
			TutorController tutor = EngineHost.Place<TutorController>(t =>
			{
				t.mainCamera = camera.GetComponent<Camera>();
				t.startPoint = start;
				t.checkPoints = moves;
				t.tiltCheckPoints = tilts;
			});
			// Waits, bounded by 50, for the player to spawn; the result is not asserted.
			RunUntil(() => GamePlayController.Instance.CurrentPlayer != null, 50);
			return tutor;
		}

		[Fact]
		public void TutorialShowsEachStepAndEndsInTheGarageWithItsHelmets()
		{
			LoadConfigs();
			PlaceTutorial();
			TutorUIController ui = Object.FindObjectOfType<TutorUIController>();
			RunUntil(() => ui.tasksPanel.activeSelf, 500);
			Assert.True(ui.tasksPanel.activeSelf);
			Assert.True(ui.hintPanel.activeSelf);
			// Gas hides the hint panel, and the spawned bike's name starts with "fastmax".
			GameUIController.Instance.Gas();
			Assert.False(ui.hintPanel.activeSelf);
			Assert.StartsWith("fastmax", GamePlayController.Instance.CurrentPlayer.name);

			Reach(Object.FindObjectsOfType<CheckPointTriger>().First(p => p.name == "Move1"));
			// Only the first task's toggle is on after the first move point.
			Assert.True(ui.toggles[0].isOn);
			Assert.False(ui.toggles[1].isOn);
			Reach(Object.FindObjectsOfType<CheckPointTriger>().First(p => p.name == "Move2"));
			// The second move point moves the tutorial on to its tilt step.
			Assert.Equal(TutorialType.TutorialTilt, PlayerData.Instance.TutorType);
			RunUntil(() => ui.finishHintPanel.activeSelf, 500);
			Assert.True(ui.finishHintPanel.activeSelf);

			int helmets = InventoryController.Instance.GetItemQuantity(ST_Item.Helmet);
			Reach(Object.FindObjectOfType<FinishPointTriger>());
			Assert.True(PlayerData.Instance.TutorialEnded);
			// Finishing the tutorial ends it, adds 3 helmets and leads to the garage.
			Assert.Equal(helmets + 3, InventoryController.Instance.GetItemQuantity(ST_Item.Helmet));
			RunUntil(() => Application.loadedLevelName == "Garage", 500);
			Assert.Equal("Garage", Application.loadedLevelName);
			Assert.DoesNotContain(EngineHost.Exceptions, e => e.StackTrace.Contains("Tutor"));

			// A second start of the game goes straight to the garage.
			EngineHost.LoadedLevels.Clear();
			EngineHost.Place<LandingSceneController>();
			RunUntil(() => EngineHost.LoadedLevels.Count > 0, 3000);
			Assert.Equal("Garage", Application.loadedLevelName);
		}

		[Fact]
		public void TheUpgradeStopShowsItsComicAndPopUpAndItsButtonOpensTheGarageUpgradesWithCoins()
		{
			LoadConfigs();
			PopUpUI popUp = GarageTest.PopUpFromPrefab();
			GamePlayController game = RaceTests.PlaceTrack("Track2");
			// The stop stands at x 30 on Track2.
			EngineHost.Place("NeedUpgrade", typeof(BoxCollider), typeof(NeedUpgradePointTrigger)).transform.position = new Vector3(30f, 0f, 0f);
			EngineHost.Frame();
			RaceTests.Reach(game, "Start");
			RaceTests.Reach(game, "NeedUpgrade");
			EngineHost.Frames(60, 0.1f);

			// A timeScale of 0 shows that the game is paused while the comic and popup are open.
			Assert.Equal(0f, Time.timeScale);
			Assert.True(PlayerData.Instance.NeedUpgradePopUpShowed);
			Assert.True(ComicsUIController.Instance.Background.activeSelf);
			Assert.True(popUp.gameObject.activeSelf);
			int coins = MoneyController.Instance.CurrentMoneyQuantity;
			popUp.OnButtonClick(0);

			Assert.Equal(1f, Time.timeScale);
			// The popup's first button resumes time and adds 900 coins. It marks the return to
			// upgrades and loads Garage, while the upgrade info stays unfinished.
			Assert.Equal(coins + 900, MoneyController.Instance.CurrentMoneyQuantity);
			Assert.True(PlayerData.Instance.UserReturnedToUpgrades);
			Assert.False(PlayerData.Instance.NeedUpgradeInfoFinished);
			Assert.True(RunUntil(() => EngineHost.LoadedLevels.Contains("Garage"), 300));
			Assert.True(EngineHost.Exceptions.Count == 0, TestRace.Errors());
		}

		[Fact]
		public void AStagesTutorPointShowsItsStepOnceWithTheGamePausedMeanwhile()
		{
			LoadConfigs();
			GamePlayController game = RaceTests.PlaceTrack("Track2");
			EngineHost.Place("Climb", typeof(BoxCollider), typeof(TutorPointTrigger)).transform.position = new Vector3(30f, 0f, 0f);
			EngineHost.Frame();
			TutorUIController ui = Object.FindObjectOfType<TutorUIController>();
			TutorUIBundle climb = ui.bundles.First(b => b.type == TutorialType.TutorialClimb);
			bool ended = false;
			ui.OnTutorAnimEnd += () => ended = true;

			RaceTests.Reach(game, "Climb");
			Assert.True(PlayerData.Instance.IsTutorPointReached(TutorialType.TutorialClimb));
			Assert.True(RunUntil(() => climb.gameObject.activeSelf, 50));
			// The game stays paused while the step's bundle is on screen. The end of its animation
			// hides the bundle and sets timeScale back to 1.
			Assert.Equal(0f, Time.timeScale);
			Assert.True(RunUntil(() => ended, 300));
			Assert.False(climb.gameObject.activeSelf);
			Assert.Equal(1f, Time.timeScale);
			Assert.DoesNotContain(EngineHost.Exceptions, e => e.StackTrace.Contains("Tutor"));

			// The next ride of a stage skips the point already reached.
			GameObject again = EngineHost.Place("Climb", typeof(BoxCollider), typeof(TutorPointTrigger));
			// The point was already reached, so a new Climb point is inactive as soon as it is
			// placed.
			Assert.False(again.activeSelf);
		}

		[Fact]
		public void DuringTheMultiplayerTutorialTheGarageSofaPointsAtTheMultiplayerButton()
		{
			LoadConfigs();
			UM_GameServiceManager.instance.Connect();
			MultiplayerTutorialUI pointers = EngineHost.Place<MultiplayerTutorialUI>();
			// With ten tracks open multiplayer stays locked; the eleventh starts its tutorial.
			foreach (TrackTemplate track in TracksConfig.Instance.Tracks.Values.Take(10))
				track.State = TrackState.Played;
			// The lock panel is turned off in the placement callback. It being on after a frame
			// shows that the checker itself turned it on.
			MultiplayerGarageChecker locked = EngineHost.Place<MultiplayerGarageChecker>(c => c.LockPanel.SetActive(false));
			EngineHost.Frame();
			Assert.True(locked.LockPanel.activeSelf);
			Assert.True(MultiplayerTutorialController.IsLocked());
			// An eleventh played track starts the multiplayer tutorial and takes the lock away.
			TracksConfig.Instance.GetTrackTemplate("Track11").State = TrackState.Played;
			MultiplayerGarageChecker checker = EngineHost.Place<MultiplayerGarageChecker>(c => c.LockPanel.SetActive(false));
			EngineHost.Frame();

			Assert.True(MultiplayerTutorialController.IsTutorInProgress());
			Assert.False(checker.LockPanel.activeSelf);
			PlayerData.Instance.GarageState = GarageStates.SofaScreen;
			// While the tutorial runs, only the sofa screen shows the multiplayer pointer, never
			// the duel pointer.
			Assert.True(pointers.MultikPointer.activeSelf);
			Assert.False(pointers.DuelPointer.activeSelf);
			PlayerData.Instance.GarageState = GarageStates.ChooseBikeScreen;
			Assert.False(pointers.MultikPointer.activeSelf);
			Assert.Empty(EngineHost.Exceptions);
		}

		[Fact]
		public void OnceTheUpgradePopUpWasShownTheStopIsGoneAndThePlatformStandsInItsOtherPlace()
		{
			LoadConfigs();
			PlayerData.Instance.NeedUpgradePopUpShowed = true;
			RaceTests.PlaceTrack("Track2");
			GameObject stop = EngineHost.Place("NeedUpgrade", typeof(BoxCollider), typeof(NeedUpgradePointTrigger));
			EngineHost.Frame();

			// Unity's == with null is true for a destroyed object, so the stop was removed on its
			// first frame because the popup had already been shown.
			Assert.True(stop == null);
			Assert.True(PlayerData.Instance.NeedUpgradeInfoFinished);
			GameObject platform = EngineHost.Place("Platform", typeof(FirstUpgradeTutorPlatform));
			platform.transform.localPosition = new Vector3(1f, 2f, 3f);
			EngineHost.Frame();
			// The platform moves from (1, 2, 3) to (9.5, 42.6, 3); only x and y change.
			Assert.Equal(new Vector3(9.5f, 42.6f, 3f), platform.transform.localPosition);
		}
	}
}
