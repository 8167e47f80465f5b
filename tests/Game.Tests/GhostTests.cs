/*
 * Tests of ghost replays: the bike factory giving the player and the ghost their roles, saving a
 * record when a race finishes, playback at the timer's time, the multiplayer tutorial's ghost, and
 * reading a saved record back. Reach moves the bike onto a named trigger of the track scene and
 * sends it OnTriggerEnter with the bike's collider. Race uses Reach to start and finish a Track1
 * race after a set number of 0.1-second frames. Record reads back what was saved for Track1, and
 * the PlayerPrefs cleared for each test mean no older record is there.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class GhostTests : GameTest
	{
		/// The bike reaches a point of the track scene: its trigger fires.
		static void Reach(GamePlayController game, string point)
		{
			GameObject go = GameObject.Find(point);
			game.CurrentPlayer.bike.transform.position = go.transform.position;
			EngineHost.Send(go, "OnTriggerEnter", game.CurrentPlayer.bike.GetComponent<Collider>());
		}

		/// A race on Track1 from its start to its finish in the given seconds.
		static GamePlayController Race(float seconds)
		{
			GamePlayController game = RaceTests.PlaceTrack("Track1");
			Reach(game, "Start");
			// One frame per 0.1 seconds, rounded: a 30-second race runs 300 frames.
			EngineHost.Frames((int)System.Math.Round(seconds / 0.1f), 0.1f);
			Reach(game, "Finish");
			return game;
		}

		static GhostReplayData Record()
		{
			return GhostReplayData.GetGhostDataOnTrack(TracksConfig.Instance.GetTrackTemplate("Track1"));
		}

		[Fact]
		public void PlayerAndGhostBikesAskedForInOneFrameKeepTheirRoles()
		{
			GameTest.LoadConfigs();
			Player player = null;
			GhostPlayer ghost = null;
			BikeFactory.ActionBikeLoaded += p => player = p;
			BikeFactory.ActionGhostBikeLoaded += g => ghost = g;
			BikeFactory.CreateBike("doomboom", BikeCreationMode.Gameplay);
			// Both bikes are asked for before any frame runs. The player's bike must come back
			// without a GhostPlayer component.
			BikeFactory.CreateBike("doomboom", BikeCreationMode.Ghost, 1);
			EngineHost.Frames(2);
			Assert.NotNull(player);
			Assert.Null(player.GetComponent<GhostPlayer>());
			Assert.NotNull(ghost);
		}

		[Fact]
		public void FinishedRaceSavesItsRecordAndOnlyABetterTimeReplacesIt()
		{
			GameTest.LoadConfigs();
			Race(30f);
			GhostReplayData first = Record();
			Assert.Equal("doomboom", first.BikeId);
			Assert.Equal(30f, first.FinishTime, 1);
			// The asserts expect samples half a second apart: index 0 at 0 s and index 59 at 29.5
			// s.
			Assert.Equal(0f, first.RawData[0].Time);
			Assert.Equal(29.5f, first.RawData[59].Time, 1);

			// A slower run (40 s) keeps the 30-second record, and a faster one (20 s) replaces it.
			Race(40f);
			Assert.Equal(30f, Record().FinishTime, 1);
			Race(20f);
			Assert.Equal(20f, Record().FinishTime, 1);
			Assert.DoesNotContain(EngineHost.Exceptions, e => e.StackTrace.Contains("Ghost"));
		}

		[Fact]
		public void GhostRidesBetweenTheSamplesAtTheRaceTimersTime()
		{
			GameTest.LoadConfigs();
			Player rider = (Object.Instantiate(Resources.Load("Bikes/Final/doomboom")) as GameObject).GetComponent<Player>();
			GhostReplayData record = new GhostReplayData();
			record.SetBikeID("doomboom");
			record.SetTrack("Track1");
			record.SetFinishTime(2f);
			List<GhostDataBundle> samples = new List<GhostDataBundle>();
			// Five samples at 0, 0.5, 1, 1.5 and 2 seconds, with the bike at (10i, i) each time,
			// are saved as the Track1 record before the race is placed.
			for (int i = 0; i <= 4; i++)
			{
				rider.bike.transform.position = new Vector3(10f * i, i, 0f);
				samples.Add(new GhostDataBundle(rider, 0.5f * i));
			}
			record.AddDataBundle(samples);
			record.SaveLocalRecord();
			Object.Destroy(rider.gameObject);

			GamePlayController game = RaceTests.PlaceTrack("Track1");
			EngineHost.Frames(3);
			GhostPlayer ghost = Object.FindObjectOfType<GhostPlayer>();
			// Before the start, the ghost has not moved from the origin.
			Assert.Equal(Vector3.zero, ghost.bikeObject.transform.position);
			Reach(game, "Start");
			EngineHost.Frames(7, 0.1f);
			// A frame of zero seconds updates the ghost without moving the timer, so the position
			// read below matches the time read here.
			EngineHost.Frame(0f);
			float t = RaceTimer.Instance.GetCurrentGlobalTime();
			Assert.InRange(t, 0.5f, 1f);
			// If t is 0.7, the fraction is (0.7 - 0.5) / 0.5 = 0.4, so x = 14 and y = 1.4, between
			// sample 1 (10, 1) and sample 2 (20, 2).
			Vector3 expected = Vector3.Lerp(new Vector3(10f, 1f, 0f), new Vector3(20f, 2f, 0f), (t - 0.5f) / 0.5f);
			Assert.Equal(expected.x, ghost.bikeObject.transform.position.x, 3);
			Assert.Equal(expected.y, ghost.bikeObject.transform.position.y, 3);
			Assert.DoesNotContain(EngineHost.Exceptions, e => e.StackTrace.Contains("Ghost"));
		}

		[Fact]
		public void MultiplayerTutorialDuelRacesTheShippedGhost()
		{
			GameTest.LoadConfigs();
			PlayerData.Instance.TutorialMultiplayerState = MultiplayerTutorialState.InProgress;
			PlayerData.Instance.MultiplayerGame = true;
			GamePlayController game = RaceTests.PlaceTrack("Track1");
			EngineHost.Frames(3);
			Assert.True(game.IsNetworkRace);
			GhostPlayer ghost = Object.FindObjectOfType<GhostPlayer>();
			// The tutorial duel uses the ghost record shipped with the game, which holds 91
			// samples.
			Assert.Equal(91, ghost.DataBundleList.Count);
			// The opponent's photo rides with the ghost, and the track bar shows the ghost's pin.
			Assert.NotNull(Object.FindObjectOfType<MultiplayerPlayerPhoto>());
			Assert.True(TrackBarUI.Instance.PlayerPins[0].gameObject.activeSelf);
			Reach(game, "Start");
			EngineHost.Frames(10, 0.1f);
			EngineHost.Frame(0f);
			// The shipped ghost is expected to stand at five times the timer's seconds along x.
			Assert.Equal(5f * RaceTimer.Instance.GetCurrentGlobalTime(), ghost.bikeObject.transform.position.x, 3);
			Assert.DoesNotContain(EngineHost.Exceptions, e => e.StackTrace.Contains("Ghost"));
		}

		[Fact]
		public void SavedRecordReadsBackTheSameRun()
		{
			LoadConfigs();
			Player player = (Object.Instantiate(Resources.Load("Bikes/Final/doomboom")) as GameObject).GetComponent<Player>();
			GhostReplayData ghost = new GhostReplayData();
			ghost.SetBikeID("doomboom");
			ghost.SetBikeLevel(2);
			ghost.SetTrack("Track2");
			ghost.SetFinishTime(41.5f);
			List<GhostDataBundle> samples = new List<GhostDataBundle>();
			// Two samples: the bike at (1, 2) at 0 s, then at (6, 3) and turned 30 degrees about z
			// at 0.5 s.
			player.bike.transform.position = new Vector3(1f, 2f, 0f);
			samples.Add(new GhostDataBundle(player, 0f));
			player.bike.transform.position = new Vector3(6f, 3f, 0f);
			player.bike.transform.rotation = Quaternion.Euler(0f, 0f, 30f);
			samples.Add(new GhostDataBundle(player, 0.5f));
			ghost.AddDataBundle(samples);
			ghost.SaveLocalRecord();

			GhostReplayData back = GhostReplayData.GetGhostDataOnTrack(TracksConfig.Instance.GetTrackTemplate("Track2"));
			Assert.Equal("doomboom", back.BikeId);
			Assert.Equal(2, back.BikeLevel);
			Assert.Equal("Track2", back.Track);
			Assert.Equal(41.5f, back.FinishTime);
			Assert.Equal(2, back.RawData.Count);
			Assert.Equal(0.5f, back.RawData[1].Time);
			Assert.Equal(new Vector3(6f, 3f, 0f), back.RawData[1].Position);
			Assert.Equal(30f, back.RawData[1].Rotation.z, 3);
			// Only Track2 has a saved record, so the lookup for Track1 returns null.
			Assert.Null(GhostReplayData.GetGhostDataOnTrack(TracksConfig.Instance.GetTrackTemplate("Track1")));
		}
	}
}
