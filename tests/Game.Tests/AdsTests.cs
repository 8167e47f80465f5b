/*
 * These tests check that rewarded videos and paid ad removal reach the player's coins and items
 * through the game's ad callbacks. Most tests start the store with StoreTests.StartGame and wait
 * for the GetAdds packet where the ad setup needs it. A video is then triggered by a store or
 * garage button, by a one-frame touch, or by sending handleResult to AdVedioCallBack directly.
 * Coin and helmet counts are read before the trigger and compared a few frames later. Dispose
 * clears UM_InAppPurchaseManager.Paid, which one test sets, so the next test starts unpaid.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class AdsTests : GameTest
	{
		static int Coins { get { return MoneyController.Instance.CurrentMoneyQuantity; } }

		public override void Dispose()
		{
			UM_InAppPurchaseManager.Paid = false;
			base.Dispose();
		}

		[Fact]
		public void StoreVideoForCoinsPaysOnceAndReportsTheWatch()
		{
			StoreTests.StartGame();
			Assert.True(RunUntil(() => Received("GetAdds")));
			EngineHost.Frames(5);
			int coins = Coins;

			StoreUIController.Instance.OnButtonAdClick();
			EngineHost.Frames(3);

			// One watch pays 300 coins. A double payment would show as coins + 600.
			Assert.Equal(coins + 300, Coins);
			Assert.True(RunUntil(() => Received("AdsWatch")));
			Assert.Empty(EngineHost.Exceptions);
		}

		[Fact]
		public void SdkHelmetVideoPaysThroughHandleResult()
		{
			StoreTests.StartGame();
			int helmets = InventoryController.Instance.GetItemQuantity(ST_Item.Helmet);
			StoreUIController.Instance.ShowStore(StoreSections.helmets);
			EngineHost.Frame();

			// A touch that begins for one frame stands in for the tap on the shown video. It is
			// cleared at once so it is not seen again.
			Input.touches.Add(new Touch { phase = TouchPhase.Began });
			EngineHost.Frame();
			Input.touches.Clear();
			EngineHost.Frames(3);

			// The log line shows that handleResult received "1,28", and that report is what pays
			// the 3 helmets.
			Assert.Contains("+++AdVedioCallBack handleResult: 1,28", EngineHost.Log);
			Assert.Equal(helmets + 3, InventoryController.Instance.GetItemQuantity(ST_Item.Helmet));
			Assert.Empty(EngineHost.Exceptions);
		}

		[Fact]
		public void GarageCoinIconVideoPaysOnceThroughHandleResult()
		{
			StoreTests.StartGame();
			EngineHost.Place<ChooseBikeController>();
			EngineHost.Frame();
			Adunion4Unity.Instance.ShowCoinIcon(50, 1);
			int coins = Coins;

			Input.touches.Add(new Touch { phase = TouchPhase.Began });
			EngineHost.Frame();
			Input.touches.Clear();
			EngineHost.Frames(3);

			Assert.Contains("+++AdVedioCallBack handleResult: 1,27", EngineHost.Log);
			Assert.Equal(coins + 1500, Coins);
		}

		[Fact]
		public void GarageWatchAdButtonPaysOneVideo()
		{
			ChooseBikeController garage = GarageTest.PlaceBikeScreen();
			bool ads = false;
			// The flag turns true on the first GetAdds packet, and |= keeps it true when other
			// packets follow.
			ST_WebServerManager.PackageReceived += id => ads |= id == "GetAdds";
			ST_AdMediationController.Instance.Initialize();
			Assert.True(RunUntil(() => ads));
			garage.ShowChooseBikeUI();
			int coins = Coins;

			garage.WatchAd();
			EngineHost.Frames(10, 0.1f);

			Assert.Equal(coins + 1500, Coins);
		}

		[Fact]
		public void FailedVideoReportPaysNothing()
		{
			StoreTests.StartGame();
			int helmets = InventoryController.Instance.GetItemQuantity(ST_Item.Helmet);
			AdVedioCallBack.Instance.SetCallback(StoreUIController.Instance.VideoCallback_Helmet);

			// This is the same second field as the helmet video, 28, but with 0 in place of 1. The
			// helmet count must stay as it was.
			EngineHost.UnitySendMessage("AdVedioCallBack", "handleResult", "0,28");

			Assert.Equal(helmets, InventoryController.Instance.GetItemQuantity(ST_Item.Helmet));
		}

		[Fact]
		public void MediationProfileFollowsGetAddsAndFallsBackToDefault()
		{
			StoreTests.StartGame();

			ST_WebServerManager.HandleResponce(new WS_BaseServerPackage(
				"{\"id\":\"GetAdds\",\"data\":{\"adds\":{\"video\":[\"Vungle\"],\"interstitial\":[\"AdMob\"]}}}"));
			// A GetAdds reply listing one video network leaves the single profile with only
			// Vungle. A failed reply restores the default list of three providers.
			Assert.Equal(new[] { M_VideoProvider.Vungle }, M_Settings.Instance.Profiles.Single().VideoProviders);

			ST_WebServerManager.HandleResponce(new WS_BaseServerPackage("{\"id\":\"GetAdds\",\"failed\":true}"));
			Assert.Equal(3, M_Settings.Instance.Profiles.Single().VideoProviders.Count);
		}

		[Fact]
		public void PayCallbackReachesBillingAndTurnsAdsOffOnlyOnSuccess()
		{
			StoreTests.StartGame();
			int coins = Coins;
			// While unpaid, the item_coin2 purchase adds no coins and the full-screen ad still
			// shows.
			ST_BillingManager.Instance.Purchase("item_coin2");
			EngineHost.Frames(3);
			Adunion4Unity.Instance.ShowFullScreenAd("12");
			Assert.Equal(coins, Coins);
			Assert.Contains("+++ ShowFullScreenAd: 12", EngineHost.Log);

			UM_InAppPurchaseManager.Paid = true;
			ST_BillingManager.Instance.Purchase("item_coin2");
			EngineHost.Frames(3);
			// The log is cleared so the check below sees only the second ShowFullScreenAd call.
			EngineHost.Log.Clear();
			Adunion4Unity.Instance.ShowFullScreenAd("12");
			// Once Paid is set, the same purchase adds 15000 coins and the ad no longer shows.
			Assert.Equal(coins + 15000, Coins);
			Assert.DoesNotContain("+++ ShowFullScreenAd: 12", EngineHost.Log);
		}
	}
}
