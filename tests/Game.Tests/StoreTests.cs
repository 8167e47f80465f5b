/*
 * Xunit tests that drive the game's store through EngineHost frames and check coins, helmets, log
 * lines and the packets in Server.Received. StartGame is called first in most tests, and the
 * helpers and several tests call it before they touch any store. It brings the landing scene up to
 * a logged-in session, so MoneyController, InventoryController and the product configs are live.
 * Tests then open a section, run a frame so its products exist, and click a product's buy button.
 * The static UM_InAppPurchaseManager.Paid flag is shared state: it decides whether billing answers
 * paid, and Dispose clears it after every test.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class StoreTests : GameTest
	{
		/// The start as Unity runs it: the configs arrive from the server stand-in and the player logs in.
		internal static void StartGame()
		{
			EngineHost.Place<LandingSceneController>();
			// Waits, bounded by 3000, until the landing scene has made its first level load, so
			// the configs are in place before the login is sent.
			Assert.True(RunUntil(() => EngineHost.LoadedLevels.Count > 0, 3000));
			// What the garage's services send once they have connected.
			new WS_Login().Send();
			// The session id is the sign that the login answer was handled; store calls before
			// this point would run without a session.
			Assert.True(RunUntil(() => SessionManager.HasSessionId));
		}

		/// <summary>
		/// Throws, through First, when no ST_PoductUI in the scene carries the id. Open the section
		/// holding the product and run a frame before calling this.
		/// </summary>
		internal static ST_PoductUI Product(string id)
		{
			return UnityEngine.Object.FindObjectsOfType<ST_PoductUI>().First(p => p.produstId == id);
		}

		/// <summary>
		/// Coins and Helmets read the live singletons on each access. Tests read them before and
		/// after an action and compare the two values.
		/// </summary>
		static int Coins { get { return MoneyController.Instance.CurrentMoneyQuantity; } }
		static int Helmets { get { return InventoryController.Instance.GetItemQuantity(ST_Item.Helmet); } }

		/// <summary>
		/// Paid is static, so it would outlive a test. Without this reset, a test that set it would
		/// make billing answer paid in the next test, and that test's coin pack would be granted.
		/// </summary>
		public override void Dispose()
		{
			UM_InAppPurchaseManager.Paid = false;
			base.Dispose();
		}

		[Fact]
		public void StoreOpensAndSwitchesSectionsByItsButtons()
		{
			StartGame();
			// Keeps the store that was opened before the garage loaded. Later it still shows coins
			// while the garage's store shows specials, which shows the two are separate objects.
			StoreUIController left = StoreUIController.Instance;
			left.ShowStoreCoins();
			EngineHost.Frame();
			Application.LoadLevel("Garage");
			EngineHost.Frame();
			bool shown = false;
			Action onShow = () => shown = true;
			// The handler is attached before ShowStoreCoins so the show event is caught. It is
			// detached right after because the event is static and would otherwise keep this
			// lambda into later tests.
			StoreUIController.ActionStoreShow += onShow;
			StoreUIController store = StoreUIController.Instance;
			store.ShowStoreCoins();
			EngineHost.Frame();
			StoreUIController.ActionStoreShow -= onShow;
			Assert.True(shown && store.IsOnScreen);

			// The true argument includes inactive children, because buttons and sections that are
			// not on screen are inactive.
			store.GetComponentsInChildren<StoreCheckButton>(true).First(b => b.Section == StoreSections.specials).OnClickButton();
			EngineHost.Frame();

			Assert.Equal(StoreSections.specials, store.GetCurrentButton.Section);
			Assert.True(store.GetCurrentButton.IsChecked);
			Assert.Equal(StoreSections.coins, left.GetCurrentButton.Section);
			StoreSectionUI[] sections = store.GetComponentsInChildren<StoreSectionUI>(true);
			Assert.True(sections.First(s => s.sectionType == StoreSections.specials).gameObject.activeSelf);
			Assert.False(sections.First(s => s.sectionType == StoreSections.coins).gameObject.activeSelf);
			// Exactly three products in the store carry ids ending in "_special". The next check
			// requires every configured Coin or Helmet product to have a UI somewhere in the
			// store, hidden sections included.
			Assert.Equal(3, FindObjectsOfTypeInStore<ST_PoductUI>(store).Count(p => p.produstId.EndsWith("_special")));
			Assert.All(ST_ProductConfig.Instance.ProductsList.Where(p => p.ItemID == ST_Item.Coin || p.ItemID == ST_Item.Helmet),
				p => Assert.Contains(FindObjectsOfTypeInStore<ST_PoductUI>(store), ui => ui.produstId == p.Id));
			Assert.Empty(EngineHost.Exceptions);
		}

		static T[] FindObjectsOfTypeInStore<T>(StoreUIController store) where T : Component
		{
			return store.GetComponentsInChildren<T>(true);
		}

		/// The store's helmets section, opened with this many coins, and its three-helmet pack's buy button.
		static StoreUIController BuyThreeHelmetsWith(int coins, out int helmetsBefore)
		{
			StartGame();
			MoneyController.Instance.AddMoney(coins - Coins, ST_MoneyRewardType.Cheat);
			helmetsBefore = Helmets;
			StoreUIController store = StoreUIController.Instance;
			store.ShowStore(StoreSections.helmets);
			EngineHost.Frame();
			Product("helmets_3").OnBuyClick();
			return store;
		}

		[Fact]
		public void HelmetsAreBoughtWithCoins()
		{
			int helmets;
			StoreUIController store = BuyThreeHelmetsWith(2000, out helmets);

			Assert.Equal(helmets + 3, Helmets);
			// Three helmets for 1500 coins: 2000 - 1500 = 500. The money label shows the new
			// balance, and the purchase is reported to the server as an InGameTransaction.
			Assert.Equal(500, Coins);
			Assert.Equal("500", store.MoneyText.text);
			Assert.True(RunUntil(() => Received("InGameTransaction")));
			Assert.Empty(EngineHost.Exceptions);
		}

		[Fact]
		public void TooFewCoinsAreRefusedAndTheStoreShowsCoins()
		{
			int helmets;
			// 1000 coins are below the pack's price of 1500. The purchase is refused, both counts
			// stay the same, and the store switches its current section to coins.
			StoreUIController store = BuyThreeHelmetsWith(1000, out helmets);

			Assert.Equal(helmets, Helmets);
			Assert.Equal(1000, Coins);
			Assert.Equal(StoreSections.coins, store.GetCurrentButton.Section);
		}

		[Fact]
		public void CoinPackIsNotGrantedWhileBillingAnswersUnpaid()
		{
			StartGame();
			int coins = Coins;
			StoreUIController.Instance.ShowStore(StoreSections.coins);
			EngineHost.Frame();

			// Paid is false here, because Dispose reset it, so billing answers with a result of 0
			// and the log shows that answer.
			Product("item_coin1").OnBuyClick();

			Assert.True(RunUntil(() => EngineHost.Log.Any(l => l.StartsWith("+++AdPayCallback handleResult: 0"))));
			// Three more frames give a late grant time to appear before the balance is checked.
			EngineHost.Frames(3);
			Assert.Equal(coins, Coins);
		}

		[Fact]
		public void PaidCoinPackIsGrantedOnce()
		{
			StartGame();
			// Paid is set before the click so the billing answer that follows reports success.
			UM_InAppPurchaseManager.Paid = true;
			int coins = Coins;
			StoreUIController.Instance.ShowStore(StoreSections.coins);
			EngineHost.Frame();

			Product("item_coin1").OnBuyClick();

			Assert.True(RunUntil(() => Coins == coins + 5000));
			// A second billing answer for the same product arrives after the grant. The balance
			// staying at +5000 shows that the repeat grants nothing.
			EngineHost.UnitySendMessage("PayCallback", "handleResult", "1,0,item_coin1");
			EngineHost.Frames(3);
			Assert.Equal(coins + 5000, Coins);
			Assert.Empty(EngineHost.Exceptions);
		}

		[Fact]
		public void PaidSpecialGrantsItsBundle()
		{
			StartGame();
			int coins = Coins;
			StoreUIController.Instance.ShowStore(StoreSections.specials);
			EngineHost.Frames(2);
			UM_InAppPurchaseManager.Paid = true;

			Product("maddaddy_special").OnBuyClick();

			// The special's bundle adds 10000 coins, unlocks the maddaddy bike at level 5, and
			// unlocks the PitBikeBody customization item.
			Assert.True(RunUntil(() => Coins == coins + 10000));
			Assert.True(UnlockController.Instance.IsBikeUnlocked("maddaddy"));
			Assert.Equal(5, PlayerData.Instance.GetBikeLevel("maddaddy"));
			Assert.True(UnlockController.Instance.IsCustomizationItemUnlocked("PitBikeBody"));
		}

		[Fact]
		public void RefundFromLoginIsHandledAndConfirmed()
		{
			StartGame();
			int coins = Coins;

			// A Login answer is fed straight into the response handler with one refund, id 7, for
			// item_coin1. The balance rises by 5000, the same as buying that pack. The ids of the
			// handled refunds are sent back in ConfirmRefunds.
			ST_WebServerManager.HandleResponce(new WS_BaseServerPackage(
				"{\"id\":\"Login\",\"data\":{\"session_id\":5,\"refunds\":[{\"id\":7,\"product_id\":\"item_coin1\",\"time_created\":0}]}}"));

			Assert.Equal(coins + 5000, Coins);
			Assert.True(RunUntil(() => Received("ConfirmRefunds")));
			// Data["ids"] is serialized to JSON text, so the check compares the whole list, here
			// "[7]".
			Assert.Equal("[7]", System.Text.Json.JsonSerializer.Serialize(Server.Received.Last(p => p.Id == "ConfirmRefunds").Data["ids"]));
		}

		[Fact]
		public void OfferPastItsHoursIsNoLongerForSale()
		{
			StartGame();
			PlayerData.Instance.DataLoader.SetInt("UNIQUE_OFFER_ID", 3);
			DiscountOfferTemplate offer = DiscountOffersConfig.Instance.GetOfferByProductID("maddaddy_special");
			// One hour into the offer it is still running, so the product shows its -50% panel.
			offer.LastOfferTime = DateTime.Now.AddHours(-1);
			StoreUIController.Instance.ShowStore(StoreSections.specials);
			EngineHost.Frames(2);
			ST_PoductUI product = Product("maddaddy_special");
			Assert.Equal("-50%", product.GetComponentInChildren<DiscountOfferPanel>().OfferSizeText.text);

			// Moving the start OfferHours + 1 hours into the past ends the offer. The click then
			// buys the plain maddaddy_special, not the maddaddy_special_discount that the running
			// offer asks for in the next test.
			offer.LastOfferTime = DateTime.Now.AddHours(-offer.OfferHours - 1);
			product.OnBuyClick();

			Assert.Contains("+++ Purchase:maddaddy_special", EngineHost.Log);
			Assert.Empty(EngineHost.Exceptions);
		}

		[Fact]
		public void FinishingAnOffersTrackShowsTheOfferOnceWithItsPriceCutAndItsButtonAsksBilling()
		{
			// This test needs no login; loading the configs is enough for a race.
			LoadConfigs();
			StoreUIController.Instance.ToString();	// made by a garage button before the race; its products register the Store sheet's prices
			EngineHost.Frame();
			PlayerData.Instance.DataLoader.SetInt("UNIQUE_OFFER_ID", 3);
			DiscountOfferTemplate offer = DiscountOffersConfig.Instance.GetOfferByProductID("maddaddy_special");
			GamePlayController game = RaceTests.PlaceTrack("Track3");
			RaceTests.Reach(game, "Start");
			EngineHost.Frames(100, 0.1f);
			RaceTests.Reach(game, "Finish");

			Assert.True(OffersController.WasOffer);
			Assert.True(offer.IsOffereAvaliableForBuy());
			// The popup's second button carries the offer: its -50% panel and the discounted price
			// of $1.49.
			Assert.Equal("-50%", PopUpController.Instance.ButtonsList[1].GetComponentInChildren<DiscountOfferPanel>().OfferSizeText.text);
			Assert.Equal("$1.49", PopUpController.Instance.ButtonsList[1].GetComponent<UnityEngine.UI.Text>().text);
			UnityEngine.Object.FindObjectOfType<PopUpUI>().OnButtonClick(-1);
			Assert.Contains(EngineHost.Log, l => l.StartsWith("+++ Purchase:maddaddy_special_discount"));

			// While the offer runs, the next race on the track offers nothing new.
			game = RaceTests.PlaceTrack("Track3");
			RaceTests.Reach(game, "Start");
			EngineHost.Frames(100, 0.1f);
			RaceTests.Reach(game, "Finish");
			Assert.False(OffersController.WasOffer);
			Assert.DoesNotContain(EngineHost.Exceptions, e => e.StackTrace.Contains("Offer"));
		}
	}
}
