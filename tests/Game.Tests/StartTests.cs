using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class StartTests : GameTest
	{
		static string StartGame()
		{
			EngineHost.Place<LandingSceneController>();
			RunUntil(() => EngineHost.LoadedLevels.Count > 0, 3000);
			return Application.loadedLevelName;
		}

		[Fact]
		public void NewPlayerReachesTutorialWithTheSheetsLoaded()
		{
			Assert.Equal("Tutorial1", StartGame());
			Assert.True(Received("GetConfig"));
			Assert.Contains("doomboom", BikesConfig.Instance.Bikes.Keys);
			Assert.Contains("Track1", TracksConfig.Instance.Tracks.Keys);
			Assert.NotEqual("notification_title", LocalizationController.instance.GetLocalizedString("notification_title"));
			Assert.True(PlayerData.Instance.HasSavedConfig);
		}
	}
}
