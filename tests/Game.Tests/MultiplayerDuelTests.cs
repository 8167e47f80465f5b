using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class MultiplayerDuelTests : GameTest
	{
		public MultiplayerDuelTests()
		{
			ResetSoundPool();
		}

		/// The sound pool is static and outlives the objects of an earlier test.
		internal static void ResetSoundPool()
		{
			foreach (string field in new[] { "_pool", "_active", "_poolGameObject" })
				typeof(ESoundManager).GetField(field, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
		}

		/// The start (configs, sign-in), then the garage's multiplayer menu and its pot window.
		static MultiplayerPotWindow OpenPotWindow()
		{
			EngineHost.Place<LandingSceneController>();
			RunUntil(() => EngineHost.LoadedLevels.Count > 0, 3000);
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
			RunUntil(() => EngineHost.LoadedLevels.Count > 1, 200);

			Assert.Equal(coins - 300, MoneyController.Instance.CurrentMoneyQuantity);
			Assert.Equal(matches + 1, TBM.Matchmaker.Matches.Count);
			UM_TBM_Match match = TBM.Matchmaker.Matches.Last();
			Assert.True(match.IsLocalPlayerTurn);
			Assert.True(PlayerData.Instance.MultiplayerGame);
			Assert.StartsWith("Track", Application.loadedLevelName);
		}

		[Fact]
		public void PotLargerThanTheCoinsIsRefused()
		{
			MultiplayerPotWindow window = OpenPotWindow();
			window.ButtonRightClick();
			Assert.Equal(500, MultiplayerGameController.Pot);
			MoneyController.Instance.AddMoney(400, ST_MoneyRewardType.Cheat);
			int matches = TBM.Matchmaker.Matches.Count;
			window.SetWindow("Rival", MultiplayerMatchSource.random);
			EngineHost.Send(window.gameObject, "ButtonPlayHandler");
			EngineHost.Frame();

			Assert.Equal(400, MoneyController.Instance.CurrentMoneyQuantity);
			Assert.Equal(matches, TBM.Matchmaker.Matches.Count);
			Assert.False(PlayerData.Instance.MultiplayerGame);
			Assert.Single(EngineHost.LoadedLevels);
		}
	}
}
