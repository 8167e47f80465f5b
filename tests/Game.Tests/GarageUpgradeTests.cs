/*
 * Tests of the upgrade screen: the cost taken from the sheet, the level raised, the coins taken,
 * the bars after an upgrade, a refusal for too few coins, and the stop at the maximum level.
 * PlaceUpgradeScreen builds the bike and upgrade screens and the garage. After three frames it
 * opens the upgrades through the garage's button.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class GarageUpgradeTests : GarageTest
	{
		/// The garage with its upgrade screen, the stat bars placed as the scene holds them, opened from the bike screen.
		static UpgradesUIController PlaceUpgradeScreen()
		{
			UpgradesUIController screen = PlaceUpgrades();
			GarageUIController garage = EngineHost.Place<GarageUIController>();
			EngineHost.Frames(3);
			garage.OnUpgradeButtonClick();
			return screen;
		}

		[Fact]
		public void AnUpgradeRaisesTheLevelTakesTheSheetPriceAndShowsTheNewStats()
		{
			UpgradesUIController screen = PlaceUpgradeScreen();
			MoneyController.Instance.AddMoney(1000, ST_MoneyRewardType.Cheat);
			// Before an upgrade, the main slider holds the current value (20) and the upgrade
			// slider holds the next level's value (26). After the upgrade both move up by 6, and
			// 1000 - 900 leaves 100 coins.
			Assert.Equal("900", screen.upgradeCost.text);
			Assert.Equal(20f, screen.topSpeedBar.mainSlider.value);
			Assert.Equal(26f, screen.topSpeedBar.upgradeSlider.value);

			screen.ButtonUpgradeClick();

			Assert.Equal(1, PlayerData.Instance.GetBikeLevel("doomboom"));
			Assert.Equal(100, MoneyController.Instance.CurrentMoneyQuantity);
			Assert.Equal("1500", screen.upgradeCost.text);
			Assert.Equal(26f, screen.topSpeedBar.mainSlider.value);
			Assert.Equal(32f, screen.topSpeedBar.upgradeSlider.value);
			Assert.True(SentTransaction("doomboom", true));
			NoScriptErrors();
		}

		[Fact]
		public void TooFewCoinsLeaveTheLevelAndTheCoinsAndOpenTheStore()
		{
			UpgradesUIController screen = PlaceUpgradeScreen();
			MoneyController.Instance.AddMoney(800, ST_MoneyRewardType.Cheat);

			screen.ButtonUpgradeClick();

			Assert.Equal(0, PlayerData.Instance.GetBikeLevel("doomboom"));
			// 800 coins is less than the 900 cost, so the level, the coins and the shown cost stay
			// as they were, the store opens, and a failed transaction is sent.
			Assert.Equal(800, MoneyController.Instance.CurrentMoneyQuantity);
			Assert.Equal("900", screen.upgradeCost.text);
			Assert.True(StoreUIController.Instance.IsOnScreen);
			Assert.True(SentTransaction("doomboom", false));
			NoScriptErrors();
		}

		[Fact]
		public void NoUpgradePastTheMaximumLevel()
		{
			// One level below the maximum. The last upgrade takes 6000 coins (20000 to 14000) and
			// hides the button. A second click changes neither the level nor the coins.
			PlayerData.Instance.SetBikeLevel("doomboom", GameConfig.MAX_UPGRADE_LEVEL - 1);
			UpgradesUIController screen = PlaceUpgradeScreen();
			MoneyController.Instance.AddMoney(20000, ST_MoneyRewardType.Cheat);
			Assert.True(screen.UpgradeButton.activeSelf);

			screen.ButtonUpgradeClick();
			Assert.Equal(GameConfig.MAX_UPGRADE_LEVEL, PlayerData.Instance.GetBikeLevel("doomboom"));
			Assert.Equal(14000, MoneyController.Instance.CurrentMoneyQuantity);
			Assert.False(screen.UpgradeButton.activeSelf);

			screen.ButtonUpgradeClick();
			Assert.Equal(GameConfig.MAX_UPGRADE_LEVEL, PlayerData.Instance.GetBikeLevel("doomboom"));
			Assert.Equal(14000, MoneyController.Instance.CurrentMoneyQuantity);
			NoScriptErrors();
		}
	}
}
