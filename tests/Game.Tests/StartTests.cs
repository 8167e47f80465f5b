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

		/// A loot box row of the config sheet: its id, level range, chance, then its items on the row and their chances below.
		[Fact]
		public void BoxRowsKeepTheirLevelRanges()
		{
			GoogleDocReader.SetDocCache(GameConfig.CONFIG_DOC, 211631047,
				"Id,LevelFrom,LevelTo,Chance,Items\nsmall,1,5,100,coins\n,,,,10\nbig,6,10,100,coins\n,,,,10\n");
			Assert.Equal("big", BoxConfig.Instance.GetBoxForLevel(7).Id);
			Assert.Equal(100, BoxConfig.Instance.GetBoxForLevel(7).Chance);
		}
	}
}
