using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
	public class GarageBikeTests : GameTest
	{
		readonly int packagesBefore = Server.Received.Length;

		/// Whether the game sent, during this test, a coin transaction for the bike with this outcome.
		protected bool SentTransaction(string bikeId, bool succeeded)
		{
			return RunUntil(() => Server.Received.Skip(packagesBefore).Any(p => p.Id == "InGameTransaction"
				&& (long)p.Data["IsSucceed"] == (succeeded ? 1 : 0)
				&& bikeId.Equals(((System.Collections.Generic.Dictionary<string, object>)p.Data["params"])["BikeId"])), 500);
		}

		/// Leaves the scene as a scene load does, so that its objects unsubscribe from the game's static events; the static sound pool goes as with the game's process.
		public override void Dispose()
		{
			Application.LoadLevel("Empty");
			EngineHost.Frame();
			ESoundManager.pool.Clear();
			ESoundManager.active.Clear();
			base.Dispose();
		}

		/// The configs as the start loads them (WS_GetConfig and its reply handled), and a session (WS_Login) for the packages that need one.
		internal static void LoadConfigs()
		{
			if (!SessionManager.HasSessionId)
			{
				new WS_Login().Send();
				RunUntil(() => SessionManager.HasSessionId);
			}
			bool got = false;
			Action<string> done = id => { if (id == "GetConfig") got = true; };
			ST_WebServerManager.PackageReceived += done;
			new WS_GetConfig().Send();
			RunUntil(() => got);
			ST_WebServerManager.PackageReceived -= done;
		}

		/// The popup's button rows as its prefab holds them (a prefab file names components only).
		internal static PopUpUI PopUpView;
		internal static PopUpUI PlacePopUp()
		{
			PopUpController.Instance.ToString();
			PopUpUI view = UnityEngine.Object.FindObjectOfType<PopUpUI>();
			foreach (var row in new[] { view.Buttons1List, view.Buttons2List, view.Buttons2FacebookList, view.Buttons3List })
				for (int i = 0; i < 3; i++)
					row.Add(EngineHost.Place("Button", typeof(Image), typeof(Text), typeof(PopUpButtonUI)).GetComponent<PopUpButtonUI>());
			return PopUpView = view;
		}

		/// The store prefab's section pages and tab buttons, one each a section (a prefab file names the root's components only).
		internal static void CompleteStorePrefab()
		{
			GameObject store = Resources.Load("Prefabs/StoreUIController") as GameObject;
			foreach (StoreSections section in Enum.GetValues(typeof(StoreSections)))
			{
				GameObject page = Resources.Load<GameObject>("Prefabs/StoreUIController/" + section);
				page.transform.SetParent(store.transform);
				page.AddComponent<StoreSectionUI>().sectionType = section;
				StoreCheckButton tab = page.AddComponent<StoreCheckButton>();
				tab.Section = section;
				tab.CheckedSprite = Resources.Load<GameObject>("Prefabs/StoreUIController/Checked");
				tab.UncheckedSprite = Resources.Load<GameObject>("Prefabs/StoreUIController/Unchecked");
			}
		}

		/// The garage's bike screen as the scene holds it, run until the menu bike has spawned.
		internal static ChooseBikeController PlaceBikeScreen()
		{
			LoadConfigs();
			EngineHost.Place("Main Camera", typeof(Camera), typeof(BlurEffect)).tag = "MainCamera";
			PlacePopUp();
			CompleteStorePrefab();
			EngineHost.Place<MultiplayerTutorialUI>();
			ChooseBikeController screen = EngineHost.Place<ChooseBikeController>();
			screen.LockText.AddComponent<Text>().font = Resources.Load<Font>("Fonts/Label");
			screen.LockText.AddComponent<LabelLocalizator>();
			ChooseBikeConfigsUI stats = screen.InfoPanel.BikeConfigsUI;
			stats.TopSpeed = EngineHost.Place<BikeStatsUIController>();
			stats.Grip = EngineHost.Place<BikeStatsUIController>();
			stats.Acceleration = EngineHost.Place<BikeStatsUIController>();
			stats.Stability = EngineHost.Place<BikeStatsUIController>();
			RunUntil(() => screen.CurrentBike != null, 50);
			return screen;
		}

		/// No script failed on the way; the spawned bike's BikeControl.Start needs the wheels of the bike's real prefab, which the plain prefab file does not hold.
		internal static void NoScriptErrors()
		{
			Assert.DoesNotContain(EngineHost.Exceptions, e => !e.StackTrace.Contains("BikeControl.Start"));
		}

		/// A click on the screen's arrow (wired to a private handler), then the frames the new bike takes to spawn.
		static void Page(ChooseBikeController screen, string arrow)
		{
			EngineHost.Send(screen.gameObject, arrow);
			EngineHost.Frames(3);
		}

		[Fact]
		public void BuyingABikeWithEnoughCoinsUnlocksSelectsAndPaysForIt()
		{
			ChooseBikeController screen = PlaceBikeScreen();
			MoneyController.Instance.AddMoney(2000, ST_MoneyRewardType.Cheat);
			Page(screen, "NextBike");
			Page(screen, "NextBike");
			Assert.Equal("maddaddy", PlayerData.Instance.MenuBikeId);
			Assert.True(screen.BuyButton.activeSelf);
			Assert.Equal("1500", screen.PriceText.text);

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
			GarageUIController garage = EngineHost.Place<GarageUIController>();
			EngineHost.Frames(3);
			int coins = MoneyController.Instance.CurrentMoneyQuantity;

			screen.BuyBikeByCoins();

			Assert.False(PlayerData.Instance.IsBikeUnlocked("maddaddy"));
			Assert.Equal(coins, MoneyController.Instance.CurrentMoneyQuantity);
			Assert.Equal("doomboom", PlayerData.Instance.CurrentBikeId);
			Assert.True(SentTransaction("maddaddy", false));
			Assert.True(StoreUIController.Instance.IsOnScreen);
			PopUpUI popUp = PopUpView;
			Assert.Equal("", popUp.Content1Title.text);
			PlayerData.Instance.GarageState = GarageStates.SofaScreen;
			Assert.True(popUp.gameObject.activeSelf);
			Assert.Equal(LocalizationController.instance.GetLocalizedString("popup_mopedka_fb_title"), popUp.Content1Title.text);
			NoScriptErrors();
		}

		[Fact]
		public void ARealMoneyBikeStaysLockedWhenBillingAnswersUnpaid()
		{
			PlayerData.Instance.MenuBikeId = "ragerover";
			ChooseBikeController screen = PlaceBikeScreen();
			NoScriptErrors();
			Assert.True(screen.InstantButton.activeSelf);
			Assert.False(screen.BuyButton.activeSelf);

			screen.BuyBikeByRealCash();
			EngineHost.Frames(10);

			Assert.Contains("+++ pay str: ragerover_inapp", EngineHost.Log);
			Assert.False(PlayerData.Instance.IsBikeUnlocked("ragerover"));
			Assert.Equal("doomboom", PlayerData.Instance.CurrentBikeId);
			NoScriptErrors();
		}

		[Fact]
		public void PagingStopsAtTheLastBike()
		{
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
		public void SelectingAnUnlockedBikeMakesItCurrentAndTheTestDriveLoads()
		{
			PlayerData.Instance.UnlockBike("fastmax");
			PlayerData.Instance.MenuBikeId = "fastmax";
			ChooseBikeController screen = PlaceBikeScreen();
			GarageUIController garage = EngineHost.Place<GarageUIController>();
			Assert.True(screen.SelectButton.activeSelf);

			EngineHost.Send(screen.gameObject, "SelectBike");
			Assert.Equal("fastmax", PlayerData.Instance.CurrentBikeId);
			Assert.False(screen.SelectButton.activeSelf);

			garage.OntestDriveButtonClick();
			Assert.True(RunUntil(() => EngineHost.LoadedLevels.Contains("TestDrive"), 500));
			NoScriptErrors();
		}
	}
}
