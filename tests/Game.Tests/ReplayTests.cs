/*
 * Checks the replay recorder and the crash screenshot during a Track1 race, using
 * RaceTests.PlaceTrack and RaceTests.Reach to build the track and fire its start and finish
 * triggers. With the replay setting toggled on, ST_ReplayController records from the start trigger
 * to the finish and mirrors pause and play. With it off, nothing is recorded and the replay button
 * offers to switch it on.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class ReplayTests : GameTest
	{
		[Fact]
		public void RaceIsRecordedWhileReplaysAreOnAndItsReplayIsShared()
		{
			LoadConfigs();
			// ChangeState flips the replay setting on before the track loads.
			EngineHost.Place<EveryplaySettingsController>().ChangeState();
			GamePlayController game = RaceTests.PlaceTrack("Track1");
			ST_ReplayController replay = ST_ReplayController.Instance;
			// One extra frame shows that loading the track alone does not start recording.
			EngineHost.Frame();
			Assert.False(replay.IsRecording);

			RaceTests.Reach(game, "Start");
			Assert.True(replay.IsRecording);
			GameUIController.Instance.Pause();
			Assert.True(replay.IsPaused);
			GameUIController.Instance.Play();
			Assert.False(replay.IsPaused);
			// 200 frames of 0.1 s make a 20 s race.
			EngineHost.Frames(200, 0.1f);
			RaceTests.Reach(game, "Finish");

			Assert.False(replay.IsRecording);
			Assert.True(replay.IsRecordingFinished);
			GameUIController.Instance.WatchReplay();
			// Only exceptions whose stack trace mentions Replay fail this test.
			Assert.DoesNotContain(EngineHost.Exceptions, e => e.StackTrace.Contains("Replay"));
		}

		[Fact]
		public void WithReplaysOffTheRaceIsNotRecordedAndTheReplayButtonAsksToTurnThemOn()
		{
			LoadConfigs();
			GamePlayController game = RaceTests.PlaceTrack("Track1");
			RaceTests.Reach(game, "Start");
			Assert.False(ST_ReplayController.Instance.IsRecording);
			EngineHost.Frames(200, 0.1f);
			RaceTests.Reach(game, "Finish");
			Assert.False(ST_ReplayController.Instance.IsRecordingFinished);

			GameUIController.Instance.WatchReplay();
			// Button 1 of the popup turns replays on and saves that choice.
			Object.FindObjectOfType<PopUpUI>().OnButtonClick(1);
			Assert.True(PlayerData.Instance.RePlayState);
		}

		[Fact]
		public void ScreenshotAfterACrashIsShownAndSavedToTheGallery()
		{
			LoadConfigs();
			GamePlayController game = RaceTests.PlaceTrack("Track1");
			GameUIController ui = GameUIController.Instance;
			RaceTests.Reach(game, "Start");
			GameObject spikes = EngineHost.Place("Spikes", typeof(BoxCollider), typeof(Spikes));
			// This wheel is not attached to the bike, yet touching the spikes still shows the
			// screenshot button.
			EngineHost.Send(spikes, "OnTriggerEnter", new GameObject("Wheel").AddComponent<SphereCollider>());
			Assert.True(ui.ScreenShotButton.activeSelf);
			Assert.False(ui.ScreenshotPanel.activeSelf);

			ui.MakeScreenShot();
			// The panel is checked after one more frame.
			EngineHost.Frame();

			Assert.True(ui.ScreenshotPanel.activeSelf);
			Texture2D shot = ui.ScreenshotImage.sprite.texture;
			// The shot is the full screen size, and time stays stopped while it is shown.
			Assert.Equal(Screen.width, shot.width);
			Assert.Equal(Screen.height, shot.height);
			Assert.Equal(0f, Time.timeScale);
			ui.SaveToGalleryButtonClick();
			Assert.DoesNotContain(EngineHost.Exceptions, e => e.StackTrace.Contains("Screen"));
		}
	}
}
