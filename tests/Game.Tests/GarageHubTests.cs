/*
 * Tests of the garage hub: moving between the sofa, bike, upgrade and daily challenge screens,
 * returning from a race or the map, the coin label, the G key, the need-upgrade tutorial and the
 * speech bubbles. PlaceHub builds the bike and upgrade screens, the garage controller and an
 * animated sofa, then runs three frames so that the controller can pick its starting screen. Click
 * follows each hub button with the camera's animation-end event, so that each assert sees the
 * garage after its move. Asserts read PlayerData.GarageState and the back button and canvas
 * states.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class GarageHubTests : GarageTest
	{
		/// The garage scene: the bike and upgrade screens, the welcome panel, top panel and back button, then its controller.
		static GarageUIController PlaceHub()
		{
			PlaceUpgrades();
			GarageUIController garage = EngineHost.Place<GarageUIController>();
			// The welcome panel's animated objects get a sofa with an Animation, so that the sofa
			// panel has something to play.
			garage.WelcomePanel.AnimatedObjects.Add(EngineHost.Place("Sofa", typeof(Animation)));
			EngineHost.Frames(3);
			return garage;
		}

		/// A hub button, then the camera's move to its end.
		static void Click(System.Action button)
		{
			button();
			CameraMoveEnds();
		}

		[Fact]
		public void EachHubButtonMovesToItsScreenAndBackReturnsToTheSofa()
		{
			GarageUIController garage = PlaceHub();
			// Starting fresh, with no return flags set, the hub opens on the sofa, where the back
			// button is hidden.
			Assert.Equal(GarageStates.SofaScreen, PlayerData.Instance.GarageState);
			Assert.False(garage.ButtonBack.LeftButton.activeSelf);

			Click(garage.ButtonGarageInWelcomeClick);
			Assert.Equal(GarageStates.ChooseBikeScreen, PlayerData.Instance.GarageState);
			Assert.True(ChooseBikeController.Instance.ChooseBikeWorldCanvas.enabled);
			Assert.True(garage.ButtonBack.LeftButton.activeSelf);

			Click(garage.OnUpgradeButtonClick);
			Assert.Equal(GarageStates.BikeUpgradesScreen, PlayerData.Instance.GarageState);
			Assert.False(ChooseBikeController.Instance.ChooseBikeWorldCanvas.enabled);

			// Back steps down one screen at a time: from the upgrades to the bike screen, then to
			// the sofa.
			Click(garage.ButtonBackClick);
			Assert.Equal(GarageStates.ChooseBikeScreen, PlayerData.Instance.GarageState);
			Assert.True(ChooseBikeController.Instance.ChooseBikeWorldCanvas.enabled);

			Click(garage.ButtonBackClick);
			Assert.Equal(GarageStates.SofaScreen, PlayerData.Instance.GarageState);
			Assert.False(garage.ButtonBack.LeftButton.activeSelf);

			NoScriptErrors();

			// Going to the map loads the "TrackBlocks" level. The wait is capped at 500 frames.
			garage.ButtonGoOnMap();
			Assert.True(RunUntil(() => EngineHost.LoadedLevels.Contains("TrackBlocks"), 500));
		}

		[Fact]
		public void ComingBackFromARaceOpensTheScreenThePlayerLeft()
		{
			// The flag is set before the garage starts. The garage reads the flag, opens the
			// upgrades and clears it, as the next asserts check.
			PlayerData.Instance.UserReturnedToUpgrades = true;
			GarageUIController garage = PlaceHub();
			Assert.Equal(GarageStates.BikeUpgradesScreen, PlayerData.Instance.GarageState);
			Assert.False(PlayerData.Instance.UserReturnedToUpgrades);
			Assert.True(garage.ButtonBack.LeftButton.activeSelf);
			// The camera move into the upgrade screen is ended before Back, as it is for a button
			// click.
			CameraMoveEnds();

			Click(garage.ButtonBackClick);
			Assert.Equal(GarageStates.ChooseBikeScreen, PlayerData.Instance.GarageState);
			NoScriptErrors();
		}

		[Fact]
		public void ComingBackFromTheMapOpensTheBikeScreen()
		{
			PlayerData.Instance.UserReturnedToChooseBike = true;
			PlaceHub();
			Assert.Equal(GarageStates.ChooseBikeScreen, PlayerData.Instance.GarageState);
			Assert.False(PlayerData.Instance.UserReturnedToChooseBike);
			Assert.True(ChooseBikeController.Instance.ChooseBikeWorldCanvas.enabled);
			NoScriptErrors();
		}

		[Fact]
		public void TheTopPanelShowsTheCoinsAfterAChange()
		{
			PlaceHub();
			MoneyLabelUI label = EngineHost.Place<MoneyLabelUI>();
			EngineHost.Frame();
			// PlayerPrefs were cleared for the test, so the label starts at zero. After AddMoney
			// it shows 250 with no frame in between.
			Assert.Equal("0", label.MoneyText.text);

			MoneyController.Instance.AddMoney(250, ST_MoneyRewardType.Cheat);
			Assert.Equal("250", label.MoneyText.text);
			NoScriptErrors();
		}

		[Fact]
		public void TheGKeyGivesNoCoinsOutsideTheEditor()
		{
			PlaceHub();
			int coins = MoneyController.Instance.CurrentMoneyQuantity;
			// G is held for one frame, and the coin count must not change.
			Input.keysDown.Add(KeyCode.G);
			EngineHost.Frame();
			Assert.Equal(coins, MoneyController.Instance.CurrentMoneyQuantity);
		}

		[Fact]
		public void LeavingTheUpgradesAfterTheNeedUpgradeTutorialRidesTrack3()
		{
			// With the need-upgrade pop-up already shown and a return to the upgrades, the garage
			// points at the upgrade button. Leaving marks the tutorial finished and loads
			// "Track3".
			PlayerData.Instance.NeedUpgradePopUpShowed = true;
			PlayerData.Instance.UserReturnedToUpgrades = true;
			GarageUIController garage = PlaceHub();
			Assert.True(UpgradesUIController.Instance.LookAtImage.gameObject.activeSelf);
			CameraMoveEnds();

			garage.ButtonBackClick();

			Assert.True(PlayerData.Instance.NeedUpgradeInfoFinished);
			Assert.True(RunUntil(() => EngineHost.LoadedLevels.Contains("Track3"), 500));
		}

		[Fact]
		public void TheGarageSpeechBubblesShowTheBubbleSheetLines()
		{
			PlaceHub();
			BubbleGarageController bubble = EngineHost.Place<BubbleGarageController>();
			Animated(bubble.AnimationObject);
			EngineHost.Frames(2);

			string[] lines = { "bubble_garage_1", "bubble_garage_2", "bubble_garage_3" };
			// The text must be one of the localized lines, not one of the raw keys, so
			// localization ran on it.
			Assert.Contains(bubble.BubbleText.text, lines.Select(LocalizationController.instance.GetLocalizedString));
			Assert.DoesNotContain(bubble.BubbleText.text, lines);
			NoScriptErrors();
		}

		[Fact]
		public void TheDailyChallengeScreenOpensAndBackReturnsToTheSofa()
		{
			GarageUIController garage = PlaceHub();
			EngineHost.Place<DailyChallengeController>();
			EngineHost.Frame();

			// The daily challenge screen hides the top panel, and Back shows it again on the sofa.
			garage.ShowDailyChallengeSreen();
			Assert.Equal(GarageStates.DailyChallengeScreen, PlayerData.Instance.GarageState);
			Assert.False(garage.TopPanel.gameObject.activeSelf);

			garage.ButtonBackClick();
			Assert.Equal(GarageStates.SofaScreen, PlayerData.Instance.GarageState);
			Assert.True(garage.TopPanel.gameObject.activeSelf);
			NoScriptErrors();
		}
	}
}
