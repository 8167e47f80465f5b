using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
	public class GarageBikeTests : GameTest
	{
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
		internal static PopUpUI PlacePopUp()
		{
			PopUpController.Instance.ToString();
			PopUpUI view = UnityEngine.Object.FindObjectOfType<PopUpUI>();
			foreach (var row in new[] { view.Buttons1List, view.Buttons2List, view.Buttons2FacebookList, view.Buttons3List })
				for (int i = 0; i < 3; i++)
					row.Add(EngineHost.Place("Button", typeof(Image), typeof(Text), typeof(PopUpButtonUI)).GetComponent<PopUpButtonUI>());
			return view;
		}

		/// The garage's bike screen as the scene holds it, run until the menu bike has spawned.
		internal static ChooseBikeController PlaceBikeScreen()
		{
			LoadConfigs();
			EngineHost.Place("Main Camera", typeof(Camera), typeof(BlurEffect)).tag = "MainCamera";
			PlacePopUp();
			ChooseBikeController screen = EngineHost.Place<ChooseBikeController>();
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
			Assert.Empty(EngineHost.Exceptions.Where(e => !e.StackTrace.Contains("BikeControl.Start")));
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
			Assert.True(RunUntil(() => Received("InGameTransaction")));
			NoScriptErrors();
		}
	}
}
