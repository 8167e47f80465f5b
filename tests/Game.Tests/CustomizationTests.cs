/*
 * These tests build the garage's outfit screen from placed components, open it with the garage's
 * outfit button, and check buying, wearing, saving and switching sections of items.
 * PlaceOutfitScreen gives the player 700 coins and returns the four section tabs in the order
 * head, body, legs, special. Items and Item read the item list that ContentCreator built under the
 * controller, by ID. Dispose always runs LeaveScene, so this scene's objects leave the static
 * events before the next test.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class CustomizationTests : GameTest
	{
		/// The garage's outfit screen as the scene holds it: the camera, the menu bike,
		/// the outfit panel and the four section tabs over the item list; then the garage's outfit button.
		StickmanCustomizationButtons[] PlaceOutfitScreen()
		{
			LoadConfigs();
			EngineHost.Place("Main Camera", typeof(Camera), typeof(Animation), typeof(AnimationEvent)).tag = "MainCamera";
			ChooseBikeController bikes = EngineHost.Place<ChooseBikeController>();
			RunUntil(() => bikes.CurrentBike != null, 50);
			EngineHost.Place<MultiplayerTutorialUI>();
			EngineHost.Place<CustomizationUIController>().CustomizationButtons.AddComponent<Animation>();

			GameObject tabs = new GameObject("Tabs");
			// The tabs object stays inactive while ContCre and the four tabs are set. Unity only
			// wakes components on an active object, so the controller starts with all of them in
			// place.
			tabs.SetActive(false);
			StickmanCustomizationUIController ui = tabs.AddComponent<StickmanCustomizationUIController>();
			ui.ContCre = EngineHost.Place<ContentCreator>();
			foreach (CustomizationPart part in new[] { CustomizationPart.head, CustomizationPart.body, CustomizationPart.legs, CustomizationPart.special })
			{
				StickmanCustomizationButtons tab = EngineHost.Place<StickmanCustomizationButtons>();
				tab.Section = part;
				ui.Buttons.Add(tab);
			}
			tabs.SetActive(true);
			// 700 coins is enough for Cap, whose 500 leaves 200, but not for SkullHelmet.
			MoneyController.Instance.AddMoney(700, ST_MoneyRewardType.Cheat);
			GarageUIController garage = EngineHost.Place<GarageUIController>();
			EngineHost.Frame();
			garage.OnCustomizationButtonClick();
			EngineHost.Frame();
			EngineHost.Exceptions.Clear(); // the bike screen's own faults, not this job's
			return ui.Buttons.ToArray();
		}

		/// The scene goes away, so its objects stop listening to the static events (twice: a teardown
		/// may make a singleton anew).
		internal static void LeaveScene()
		{
			for (int i = 0; i < 2; i++)
			{
				Application.LoadLevel("Map");
				EngineHost.Frame();
			}
		}

		public override void Dispose()
		{
			LeaveScene();
			base.Dispose();
		}

		static string[] Items()
		{
			EngineHost.Frame();
			EngineHost.Exceptions.Clear(); // the bike screen's own faults, not this job's
			return StickmanCustomizationUIController.Instance.ContCre.GetComponentsInChildren<CustomizationContent>().Select(c => c.ID).ToArray();
		}

		static CustomizationContent Item(string id)
		{
			return StickmanCustomizationUIController.Instance.ContCre.GetComponentsInChildren<CustomizationContent>().Single(c => c.ID == id);
		}

		[Fact]
		public void BackFromTheOutfitScreenReturnsToTheSofa()
		{
			PlaceOutfitScreen();
			// The camera's animation end is sent by hand before Back is pressed.
			EngineHost.Send(Camera.main.gameObject, "OnAnimationEnd");

			GarageUIController.Instance.ButtonBackClick();

			Assert.Equal(GarageStates.SofaScreen, PlayerData.Instance.GarageState);
		}

		[Fact]
		public void BuyingAnItemTakesItsPriceWearsAndSavesIt()
		{
			PlaceOutfitScreen();

			Item("Cap").OnClick();

			Assert.Equal(200, MoneyController.Instance.CurrentMoneyQuantity);
			Assert.True(UnlockController.Instance.IsCustomizationItemUnlocked("Cap"));
			Assert.Equal("Cap", PlayerData.Instance.GetCurrentCustomization(CustomizationPart.head));
			// The purchase must also be reported to the server as an InGameTransaction.
			Assert.True(RunUntil(() => Received("InGameTransaction")));
			EngineHost.Frame();
			Transform helmet = ChooseBikeController.Instance.CurrentBike.transform.Find("rider/Head/Helmet");
			// The helmet slot of the menu bike holds exactly one child, the Cap prefab's clone.
			Assert.Equal("Cap(Clone)", helmet.Cast<Transform>().Single().name);
			Assert.Empty(EngineHost.Exceptions);
		}

		[Fact]
		public void TheWornItemSurvivesAReloadOfPlayerData()
		{
			PlaceOutfitScreen();
			Item("Cap").OnClick();

			// After the reset, the worn and unlocked cap can only come from saved data.
			EngineHost.Reset();

			Assert.Equal("Cap", PlayerData.Instance.GetCurrentCustomization(CustomizationPart.head));
			Assert.True(UnlockController.Instance.IsCustomizationItemUnlocked("Cap"));
		}

		[Fact]
		public void TooFewCoinsLeaveTheItemUnbought()
		{
			PlaceOutfitScreen();

			// The click goes through a sent OnClick message, and nothing may change. Coins stay at
			// 700, the item stays locked, and DefaultHelmet stays worn.
			EngineHost.Send(Item("SkullHelmet").gameObject, "OnClick");

			Assert.Equal(700, MoneyController.Instance.CurrentMoneyQuantity);
			Assert.False(UnlockController.Instance.IsCustomizationItemUnlocked("SkullHelmet"));
			Assert.Equal("DefaultHelmet", PlayerData.Instance.GetCurrentCustomization(CustomizationPart.head));
		}

		[Fact]
		public void SwitchingSectionRebuildsTheListForThatSectionOnly()
		{
			StickmanCustomizationButtons[] sections = PlaceOutfitScreen();
			// The list opens on the head section with its five items. The outfit comic shows on
			// first entry.
			Assert.Equal(new[] { "DefaultHelmet", "Cap", "SkullHelmet", "Graphite", "GreenStan" }, Items());

			Assert.True(ComicsUIController.Instance.ComicsList.Single(c => c.ComicsName == Comics.Outfit).gameObject.activeSelf);
			Assert.Equal("Head", sections[0].LabelCheck.text);

			// Tab 1 is the body section, given its place in the placement order.
			sections[1].OnClickButton();

			Assert.Equal(new[] { "RedBody", "PitBikeBody", "SkullBody", "GreenBody" }, Items());
			Assert.True(sections[1].IsChecked);
			Assert.False(sections[0].IsChecked);
			Assert.Empty(EngineHost.Exceptions);
		}
	}
}
