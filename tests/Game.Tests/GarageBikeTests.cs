using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
	public class GarageBikeTests : GarageTest
	{
		[Fact]
		public void BuyingABikeWithEnoughCoinsUnlocksSelectsAndPaysForIt()
		{
			ChooseBikeController screen = PlaceBikeScreen();
			MoneyController.Instance.AddMoney(2000, ST_MoneyRewardType.Cheat);
			// Two steps forward from the starting bike reach "maddaddy". Page waits three frames
			// after each step so that the new menu bike can spawn.
			Page(screen, "NextBike");
			Page(screen, "NextBike");
			Assert.Equal("maddaddy", PlayerData.Instance.MenuBikeId);
			Assert.True(screen.BuyButton.activeSelf);
			// The price shown here is the one the purchase takes: 2000 coins minus 1500 leaves the
			// 500 asserted after the purchase.
			Assert.Equal("1500", screen.PriceText.text);
			Assert.Equal("Mad Daddy", screen.InfoPanel.BikeConfigsUI.Name.text);
			Assert.Equal(30f, screen.InfoPanel.BikeConfigsUI.TopSpeed.upgradeSlider.value);
			Assert.Equal(20f, screen.InfoPanel.BikeConfigsUI.TopSpeed.mainSlider.value);

			screen.BuyBikeByCoins();

			Assert.True(PlayerData.Instance.IsBikeUnlocked("maddaddy"));
			Assert.Equal("maddaddy", PlayerData.Instance.CurrentBikeId);
			Assert.Equal(500, MoneyController.Instance.CurrentMoneyQuantity);
			Assert.True(SentTransaction("maddaddy", true));
			NoScriptErrors();
		}

		[Fact]
		public void TooFewCoinsLeaveTheBikeLockedOpenTheStoreAndThenThePopUp()
		{
			PlayerData.Instance.MenuBikeId = "maddaddy";
			ChooseBikeController screen = PlaceBikeScreen();
			// The garage controller is placed so that the failed purchase can open the store and
			// queue its pop-up. The three frames let the placed objects run their first updates
			// before the click.
			GarageUIController garage = EngineHost.Place<GarageUIController>();
			EngineHost.Frames(3);
			int coins = MoneyController.Instance.CurrentMoneyQuantity;

			screen.BuyBikeByCoins();

			Assert.False(PlayerData.Instance.IsBikeUnlocked("maddaddy"));
			Assert.Equal(coins, MoneyController.Instance.CurrentMoneyQuantity);
			// The current bike stays the starting "doomboom", and the failed attempt is still
			// reported to the server as a transaction that did not succeed.
			Assert.Equal("doomboom", PlayerData.Instance.CurrentBikeId);
			Assert.True(SentTransaction("maddaddy", false));
			Assert.True(StoreUIController.Instance.IsOnScreen);
			PopUpUI popUp = PopUpView;
			// The pop-up is still empty while the store is open. Its Facebook title appears only
			// after the garage state is set back to the sofa screen.
			Assert.Equal("", popUp.Content1Title.text);
			PlayerData.Instance.GarageState = GarageStates.SofaScreen;
			Assert.True(popUp.gameObject.activeSelf);
			Assert.Equal(LocalizationController.instance.GetLocalizedString("popup_mopedka_fb_title"), popUp.Content1Title.text);
			Assert.Equal("Log in", popUp.Buttons2FacebookList[0].GetComponent<Text>().text);
			NoScriptErrors();
		}

		[Fact]
		public void PopUpsQueuedBehindAnOpenOneKeepTheirImageAndTheirItem()
		{
			LoadConfigs();
			PopUpUI popUp = PopUpFromPrefab();
			Sprite image = Sprite.Create(new Texture2D(100, 100), new Rect(0f, 0f, 100f, 100f), Vector2.zero);
			// The first call opens a pop-up, and the next two wait behind it. Each
			// OnButtonClick(0) closes the open pop-up and shows the next one, so the image pop-up
			// comes second and the reward pop-up with its item comes third.
			PopUpController.Instance.ShowPopUp(PopUp.purchase_well, null);
			PopUpController.Instance.ShowPopUp(PopUp.helm_info, image, null);
			PopUpController.Instance.ShowPopUp(PopUp.reward_popup, "helmet_red", null);

			popUp.OnButtonClick(0);
			Assert.Same(image, popUp.Content1Img.sprite);
			popUp.OnButtonClick(0);
			Assert.True(popUp.Content2Img.enabled);
			NoScriptErrors();
		}

		[Fact]
		public void ARealMoneyBikeStaysLockedWhenBillingAnswersUnpaid()
		{
			PlayerData.Instance.MenuBikeId = "ragerover";
			ChooseBikeController screen = PlaceBikeScreen();
			// Checked before the purchase, so that a failure while the screen is built is not
			// blamed on the purchase.
			NoScriptErrors();
			Assert.True(screen.InstantButton.activeSelf);
			Assert.False(screen.BuyButton.activeSelf);

			screen.BuyBikeByRealCash();
			// Ten frames give the billing bridge time to answer. The log line shows which product
			// was asked for, and the unpaid answer leaves the bike locked.
			EngineHost.Frames(10);

			Assert.Contains("+++ pay str: ragerover_inapp", EngineHost.Log);
			Assert.False(PlayerData.Instance.IsBikeUnlocked("ragerover"));
			Assert.Equal("doomboom", PlayerData.Instance.CurrentBikeId);
			NoScriptErrors();
		}

		[Fact]
		public void TheThirdPrizeVideoUnlocksThePrizeBikeAndSaysSo()
		{
			PlaceBikeScreen();
			GarageUIController garage = EngineHost.Place<GarageUIController>();
			EngineHost.Frames(3);
			garage.ButtonGarageInWelcomeClick();
			CameraMoveEnds();
			// Each pass is a single frame with a began touch, then the touch is cleared and three
			// more frames run. The prize bike unlocks on the third video.
			for (int video = 0; video < 3; video++)
			{
				Input.touches.Add(new Touch { phase = TouchPhase.Began });	// a tap on the bike video icon
				EngineHost.Frame();
				Input.touches.Clear();
				EngineHost.Frames(3);
			}

			Assert.True(PlayerData.Instance.IsBikeUnlocked("tenderlove"));
			Assert.Equal("tenderlove", PlayerData.Instance.CurrentBikeId);
			Assert.Equal("New bike", PopUpView.Content2Title.text);
			NoScriptErrors();
		}

		[Fact]
		public void PagingStopsAtTheLastBike()
		{
			// "nuker" is the last bike, so the next arrow is hidden. Sending NextBike anyway must
			// leave the menu bike unchanged, and one step back reaches "carbonhawk".
			PlayerData.Instance.MenuBikeId = "nuker";
			ChooseBikeController screen = PlaceBikeScreen();
			NoScriptErrors();
			Assert.False(screen.NextBikeButton.activeSelf);
			Assert.True(screen.PrevBikeButton.activeSelf);

			Page(screen, "NextBike");
			Assert.Equal("nuker", PlayerData.Instance.MenuBikeId);
			Page(screen, "PrevBike");
			Assert.Equal("carbonhawk", PlayerData.Instance.MenuBikeId);
			Assert.True(screen.NextBikeButton.activeSelf);
		}

		[Fact]
		public void SelectingAnUnlockedBikeMakesItCurrentAndItsTestDriveRuns()
		{
			PlayerData.Instance.UnlockBike("fastmax");
			PlayerData.Instance.MenuBikeId = "fastmax";
			ChooseBikeController screen = PlaceBikeScreen();
			GarageUIController garage = EngineHost.Place<GarageUIController>();
			Assert.True(screen.SelectButton.activeSelf);

			// Only an unlocked bike shows the select button. Selecting makes it the current bike
			// and hides the button.
			EngineHost.Send(screen.gameObject, "SelectBike");
			Assert.Equal("fastmax", PlayerData.Instance.CurrentBikeId);
			Assert.False(screen.SelectButton.activeSelf);

			garage.OntestDriveButtonClick();
			// The level loads asynchronously, so frames run, up to 500, until "TestDrive" appears
			// among the loaded levels.
			Assert.True(RunUntil(() => EngineHost.LoadedLevels.Contains("TestDrive"), 500));
			NoScriptErrors();

			// The test drive's scene: the bike check, the start, a crash, and a tap that opens the pause menu.
			GamePlayController game = RaceTests.PlaceTrack("TestDrive");
			// A spike trigger and a wheel collider under the bike. The trigger message carries the
			// wheel, so that it reaches the spikes' handler as a wheel touching them.
			GameObject spikes = EngineHost.Place("Spikes", typeof(BoxCollider), typeof(Spikes));
			Collider wheel = new GameObject("Wheel").AddComponent<SphereCollider>();
			wheel.transform.SetParent(game.CurrentPlayer.bike.transform, false);
			RaceTests.Reach(game, "Start");
			EngineHost.Send(spikes, "OnTriggerEnter", wheel);
			Assert.True(game.IsDead);
			GameUIController ui = Singletone<GameUIController>.Instance;
			// Continuing from the die panel opens the game menu, which is the pause menu the tap
			// should bring up.
			ui.DiePanel.GetComponent<DiePanel>().ContinueTapped();
			Assert.True(ui.GameMenu.activeSelf);
			Assert.True(EngineHost.Exceptions.Count == 0, TestRace.Errors());
		}
	}
}
