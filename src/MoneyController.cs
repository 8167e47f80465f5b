/*
 * Keeps the player's coin balance, stored as the Coin item quantity in the inventory, and sends
 * every in-game purchase through one check-and-charge path. AddMoney credits coins, raises the
 * lifetime earned counter, raises MoneyChanged and reports the reward to the server. Each Purchase
 * method wraps its item in an InGameTransaction and hands it to ProcessTransaction. That method
 * either deducts the price or opens the coins store, then reports the transaction to the server in
 * both cases. TotalSpentMoney is derived from the two stored figures rather than tracked on its
 * own.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MoneyController : Singletone<MoneyController>
{
	public static event Action<int> MoneyChanged;

	static MoneyController()
	{
		// The empty handler keeps the event non-null, so AddMoney and SubMoney can raise it with
		// no null check even when nothing has subscribed.
		MoneyChanged += delegate { };
	}

	public void AddMoney(int val, ST_MoneyRewardType rewardType)
	{
		Debug.Log ("+++ AddMoney:" + val);
		Singletone<PlayerData>.Instance.AllCoinsCounter += val;
		Singletone<InventoryController>.Instance.AddItemQuantity (ST_Item.Coin, val);
		// Listeners receive the balance read back from the inventory after the add.
		MoneyChanged(CurrentMoneyQuantity);

		if (rewardType == ST_MoneyRewardType.Multiplayer)
		{
			Singletone<PlayerData>.Instance.MultiplpayerCoinsEarned += val;
		}

		// This compares the current balance, not lifetime earnings, so every AddMoney made while
		// the balance is at or above 50000 calls UnlockAchievement again.
		if (CurrentMoneyQuantity >= 50000)
		{
			Singletone<ST_GameServiceManager>.Instance.UnlockAchievement("RichStickman");
		}

		// The reward is reported only after the local balance has changed, and nothing here waits
		// on or checks the request.
		var request = new WS_MoneyReward(rewardType, val);
		request.Send();
	}

	public bool PurchaseCustomization(CustomizationTemplate customization)
	{
		InGameTransaction transaction = new InGameTransaction(customization);
		return ProcessTransaction(transaction);
	}

	public bool PurchaseBike(BikeTemplate bike)
	{
		InGameTransaction transaction = new InGameTransaction(bike);
		bool returnValue = ProcessTransaction(transaction);

		// Only bike purchases record a failed attempt in PlayerData.
		if (!returnValue)
		{
			Singletone<PlayerData>.Instance.WasUnsuccessfulPurchase = true;
		}

		return returnValue;
	}

	public bool PurchaseBikeUpgrade(BikeTemplate bike)
	{
		// This prices the next level, so a bike at CurrentLevel 2 is charged for level 3.
		InGameTransaction transaction = new InGameTransaction(bike, bike.CurrentLevel + 1);
		return ProcessTransaction(transaction);
	}

	public bool PurchaseStoreProduct(ST_ProductTemplate product)
	{
		InGameTransaction transaction = new InGameTransaction(product);
		return ProcessTransaction(transaction);
	}

	public bool PurchaseDailyChalangeRefil(DailyChallengeTemplate tpl)
	{
		InGameTransaction transaction = new InGameTransaction(tpl);
		return ProcessTransaction(transaction);
	}

	public bool PurchaseBlock(TrackBlockTemplate trackBlock)
	{
		InGameTransaction transaction = new InGameTransaction(trackBlock);
		return ProcessTransaction(transaction);
	}

	public bool ConsumeCoins(int coinsValue)
	{
		InGameTransaction transaction = new InGameTransaction(coinsValue);
		return ProcessTransaction(transaction);
	}

	public int CurrentMoneyQuantity
	{
		get
		{
			return Singletone<InventoryController>.Instance.GetItemQuantity (ST_Item.Coin);
		}
	}

	public int TotalEarnedMoney
	{
		get
		{
			return Singletone<PlayerData>.Instance.AllCoinsCounter;
		}
	}

	public int TotalSpentMoney
	{
		get
		{
			// Example: 1200 coins earned in total with 300 on hand gives 900 spent.
			return TotalEarnedMoney - CurrentMoneyQuantity;
		}
	}

	private bool ProcessTransaction(InGameTransaction transaction)
	{
		// A price equal to the balance passes: 500 coins minus a 500-coin price gives 0, which is
		// allowed and leaves the balance empty.
		int quantationalResult =  CurrentMoneyQuantity - transaction.CoinsValue;

		if (quantationalResult >= 0)
		{
			SubMoney(transaction.CoinsValue);
			ESoundManager.PlaySound("Sound/UI/purchase_ok");
			transaction.SetState(true);
			// CurrentCoins is read after SubMoney, so analytics receive the balance after the
			// purchase.
			var parameters = new Dictionary<string, object>() { 
				{ "ItemID", transaction.LastItemID }, 
				{ "Type", "Coins" },
				{ "LastPlayedTrack", NonMonoSingleton<TracksConfig>.Instance.LastPlayedTrack.Index},
				{ "CurrentCoins", Singletone<MoneyController>.Instance.CurrentMoneyQuantity}, 
				{ "Bike", Singletone<PlayerData>.Instance.CurrentBikeId },
				{ "BikeUpgrade", Singletone<PlayerData>.Instance.GetBikeLevel(Singletone<PlayerData>.Instance.CurrentBikeId) },
			};

			ST_AnalyticManager.SendEvent(EventName.Purchase, parameters);
		}
		else
		{
			ESoundManager.PlaySound("Sound/UI/purchase_failed");
			// A shortfall sends the player to the coins section of the store rather than only
			// returning false.
			SingletonePrefab<StoreUIController>.Instance.ShowStore(StoreSections.coins);
			transaction.SetState(false);
			var parameters = new Dictionary<string, object> { 
				{ "Reason", "Low money" } 
			};
			ST_AnalyticManager.SendEvent(EventName.StoreOpen, parameters);
		}

		// The request is sent for both success and failure, and the transaction carries the state
		// set by SetState.
		WS_InGameTransaction request = new WS_InGameTransaction(transaction);
		request.Send();
		return transaction.IsSucceed;
	}

	private void SubMoney(int val)
	{
		Singletone<InventoryController>.Instance.RemoveItemQuantity (ST_Item.Coin, val);
		// The balance is read straight from the inventory, which is the same value
		// CurrentMoneyQuantity returns.
		MoneyChanged(Singletone<InventoryController>.Instance.GetItemQuantity (ST_Item.Coin));
	}
}
