using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class GhostTests : GameTest
	{
		/// The configs, through the start.
		static void LoadConfigs()
		{
			EngineHost.Place<LandingSceneController>();
			RunUntil(() => EngineHost.LoadedLevels.Count > 0, 3000);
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
			Assert.Null(GhostReplayData.GetGhostDataOnTrack(TracksConfig.Instance.GetTrackTemplate("Track1")));
		}
	}
}
