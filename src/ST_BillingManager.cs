/*
 * Sells store products and grants what they contain. Real-money purchases go through
 * Adunion4Unity.Pay, and the returned string reaches ParcePurchases via PayCallback. Coin
 * purchases go through MoneyController. Flow results from UM_InAppPurchaseManager are checked by a
 * server request on Android and accepted directly elsewhere. Those results end in
 * OnPurchaseValidated, which sends analytics, grants the product, stores an award key in
 * PlayerData, raises SuccesPurchaseEvent and shows a popup. ParcePurchases is the shared grant
 * step: it matches a product id against the product, track block and bike configs. The award keys
 * let CheckUnrewardedItems find non-consumables the store reports as bought but the player never
 * received.
 */
using UnityEngine;
using SimpleJSON;
using System.Collections.Generic;

public class ST_BillingManager : Singletone<ST_BillingManager> {

	/// <summary>
	/// Product ids matched by the switches below. The plain *_SPECIAL ids are handled in
	/// ParceSpeacials and the discount ids in ParceDiscounts. The 30, 50 and 70 variants of one
	/// bike share a case, so they grant exactly the same content.
	/// </summary>
	private const string MADDADDY_SPECIAL = "maddaddy_special";
	private const string MADDADDY_SPECIAL_30 = "maddaddy_special_discount_30";
	private const string MADDADDY_SPECIAL_50 = "maddaddy_special_discount_50";
	private const string MADDADDY_SPECIAL_70 = "maddaddy_special_discount_70";
	
	private const string FASTMAX_SPECIAL = "fastmax_special";
	private const string FASTMAX_SPECIAL_30 = "fastmax_special_discount_30";
	private const string FASTMAX_SPECIAL_50 = "fastmax_special_discount_50";
	private const string FASTMAX_SPECIAL_70 = "fastmax_special_discount_70";

	private const string RAGEROVER_SPECIAL = "ragerover_special";
	private const string RAGEROVER_SPECIAL_30 = "ragerover_special_discount_30";
	private const string RAGEROVER_SPECIAL_50 = "ragerover_special_discount_50";
	private const string RAGEROVER_SPECIAL_70 = "ragerover_special_discount_70";

	private const string TORPEDO_30 = "torpedo_inapp_discount_30";
	private const string TORPEDO_50 = "torpedo_inapp_discount_50";
	private const string TORPEDO_70 = "torpedo_inapp_discount_70";

	private const string FLESHBLADE_30 = "flashblade_inapp_discount_30";
	private const string FLESHBLADE_50 = "flashblade_inapp_discount_50";
	private const string FLESHBLADE_70 = "flashblade_inapp_discount_70";

	private const string NUKER_30 = "nuker_inapp_discount_30";
	private const string NUKER_50 = "nuker_inapp_discount_50";
	private const string NUKER_70 = "nuker_inapp_discount_70";

    /// <summary>
    /// Starts with an empty handler so it can be invoked without a null check. It is raised near
    /// the end of OnPurchaseValidated only, so coin purchases and PayCallback grants do not raise
    /// it.
    /// </summary>
    public static event System.Action SuccesPurchaseEvent = () => { };
    
    public void Awake() {

    
        // Keeps the manager and its store subscriptions alive across scene loads.
        DontDestroyOnLoad(gameObject);

		UM_InAppPurchaseManager.instance.Init();

        // The connect handler removes itself after the first result it receives; the purchase flow
        // handler stays subscribed for the object's lifetime.
        UM_InAppPurchaseManager.OnBillingConnectFinishedAction += OnBillingConnectFinishedAction;
        UM_InAppPurchaseManager.OnPurchaseFlowFinishedAction += OnPurchaseFlowFinishedAction;
        Debug.Log("Initializing billing...");


    }

    public void Init() { 
        
    }
    
    public void RestorePurchases() {
        UM_InAppPurchaseManager.Instance.RestorePurchases();
    }


    /// <summary>
    /// Overwrites ActualPrice on the product found by id. An unknown id only logs a warning and
    /// changes nothing.
    /// </summary>
    public void RegisterTmpPriceForProduct(string id, string defaultPrice) {

        UM_InAppProduct prod = UM_InAppPurchaseManager.instance.GetProductById(id);
        
        if (null != prod) {
            prod.ActualPrice = defaultPrice;
        } else {
            Debug.LogWarning("ST_BillingManager, product not found:  " + id);
        }
    }

    /// <summary>
    /// Real-currency products stop with a connection popup while ST_WebServer is offline; otherwise
    /// they continue to the SKU overload. Coin products are granted only when
    /// MoneyController.PurchaseStoreProduct returns true. They are granted with IsRestored false,
    /// so a bike becomes the current bike. Coin purchases never pass through OnPurchaseValidated,
    /// so no award key, transaction analytics or success popup come from here. Any other currency
    /// type does nothing.
    /// </summary>
    public void Purchase(ST_ProductTemplate tpl) {
        if (tpl.CurrencyType == ST_CurrencyType.Real) {
            if(ST_WebServer.IsOfflineMode) {
                ST_WebServer.ShowServerConnectionPopup();
                return;
            }

            Purchase(tpl.Id);
        } else if(tpl.CurrencyType == ST_CurrencyType.Coins) {

            bool PurchaseSucces = Singletone<MoneyController>.Instance.PurchaseStoreProduct(tpl);
            if (PurchaseSucces) {
                ParcePurchases(tpl.Id);
            }
            
        }
        
    }
    
    /// <summary>
    /// The grant does not happen here. AdPayCallback later hands a string to PayCallback, which
    /// sends it straight to ParcePurchases.
    /// </summary>
    public void Purchase(string SKU) {

		Debug.Log("+++ Purchase:" + SKU);

        Adunion4Unity.Instance.Pay(SKU);

        AdPayCallback.Instance.SetCallback(PayCallback);
    }
    /// <summary>
    /// In the macOS and Windows editors the answer comes from the PlayerData award key. On devices
    /// it comes from the store's purchase state.
    /// </summary>
    public bool IsPurchased(string SKU) {
        if(UnityEngine.Application.platform == RuntimePlatform.OSXEditor || UnityEngine.Application.platform == RuntimePlatform.WindowsEditor) {
            return IsProductWasAwarded(SKU);
        }

        return UM_InAppPurchaseManager.instance.IsProductPurchased(SKU);
    }
    
    /// <summary>
    /// Returns "Free" while testing mode is enabled in GoogleAnalyticsSettings. Returns "---" when
    /// the id is unknown or the product has no localized price. Otherwise it returns the store's
    /// localized string unchanged.
    /// </summary>
    public string GetProductPrice(string SKU) {       
        if(GoogleAnalyticsSettings.Instance.IsTestingModeEnabled) {
            return "Free";
        }
        
        UM_InAppProduct prod = UM_InAppPurchaseManager.instance.GetProductById(SKU);
        if (null == prod) {
            return "---";
        }
        if (null == prod.LocalizedPrice) {
            return "---";
        }
        return prod.LocalizedPrice;
    }

    /// <summary>
    /// Only non-consumable products are checked. A product counts as unrewarded when the store
    /// reports it purchased but PlayerData holds no key for its id. Android re-sends the inventory
    /// purchase details for server checking. Other platforms grant directly with IsRestored true,
    /// so the current bike is not switched. That path does not write the award key.
    /// </summary>
    public void CheckUnrewardedItems() {
        foreach(UM_InAppProduct product in UltimateMobileSettings.Instance.InAppProducts) {
            if(product.IsConsumable == false) {
                if (IsProductWasAwarded(product.id) == false && UM_InAppPurchaseManager.instance.IsProductPurchased(product.id)) {
                    if (UnityEngine.Application.platform == RuntimePlatform.Android) {
                        ValidateAndroidPurchase(AndroidInAppPurchaseManager.Instance.Inventory.GetPurchaseDetails(product.AndroidId));
                    } else {
                        ParcePurchases(product.id, true);
                    }
                }
            }
        }
    }

	/// <summary>
	/// Becomes true only on a successful billing connection and is never reset. The connect handler
	/// unsubscribes after its first result, so a failed connect leaves this false.
	/// </summary>
	public static bool IsBillingInitialized {
		get { return _IsBillingInitialized; }
	}

	private static bool _IsBillingInitialized = false;

    /// <summary>
    /// The SKU is looked up as an Android product id. A false verdict is only logged. A true
    /// verdict builds a result with isSuccess set, so OnPurchaseValidated runs its purchase
    /// analytics block as well.
    /// </summary>
    public void OnServerValidationResponce(string SKU, bool IsValid) {
        Debug.Log("ST_BILLING: " + SKU + "validation state: " + IsValid);
        if (IsValid) {
            OnPurchaseValidated(new UM_PurchaseResult() {
                isSuccess = true,
                product = UM_InAppPurchaseManager.instance.GetProductByAndroidId(SKU)
                });
        }

    }

    //--------------------------------------
    //  EVENTS
    //--------------------------------------
    void OnBillingConnectFinishedAction(UM_BillingConnectionResult result) {


        // Unsubscribing here means only the first connection result is ever processed.
        UM_InAppPurchaseManager.OnBillingConnectFinishedAction -= OnBillingConnectFinishedAction;

        if (result.isSuccess) {
			_IsBillingInitialized = true;
        }
    }
    
    void OnPurchaseFlowFinishedAction(UM_PurchaseResult result) {

        if (result.isSuccess) {

            // On Android nothing is granted yet; the grant waits for OnServerValidationResponce to
            // report the purchase valid.
            if (Application.platform == RuntimePlatform.Android) {
                ValidateAndroidPurchase(result.Google_PurchaseInfo);
            } else {
                OnPurchaseValidated(result);
            }
        } else {
			
			switch(Application.platform) {

				case RuntimePlatform.IPhonePlayer:
					Debug.Log(result.IOS_PurchaseInfo.Receipt);
					break;
				
				case RuntimePlatform.Android:
					// Any Android failure code other than -1005 shows the purchase failure popup;
					// -1005 fails without a popup.
					if(result.ResponceCode != -1005) {
						Singletone<PopUpController>.Instance.ShowPopUp(PopUp.purchase_badly);
					}
				  break;
			}

			Debug.Log("Product " + result.product.id + " purchase Failed");
        }
    }
    
    /// <summary>
    /// Sends the first or next transaction event, and the WasFirstPurchase flag flips after the
    /// first purchase. It then grants with IsRestored false and records the award key. The purchase
    /// analytics and interstitial switch-off run only when isSuccess is true. PurchaseCount
    /// increments and the Combo event is sent either way, followed by SuccesPurchaseEvent and the
    /// success popup.
    /// </summary>
    private void OnPurchaseValidated(UM_PurchaseResult result) {

		if (Singletone<PlayerData>.Instance.WasFirstPurchase) {
			ST_AnalyticManager.SendEvent("Transaction " + result.product.id, "Next", Singletone<PlayerData>.Instance.SessionCounter.ToString());
		} else {
			ST_AnalyticManager.SendEvent("Transaction " + result.product.id, "First", Singletone<PlayerData>.Instance.SessionCounter.ToString());
			Singletone<PlayerData>.Instance.WasFirstPurchase = true;
		}

        ParcePurchases(result.product.id);
		// The award key is what CheckUnrewardedItems and the editor branch of IsPurchased read.
		SetProdcutAwardState(result.product.id);

		// The value stays -1 unless DiscountOffersConfig has an offer for this product id. In that
		// case it takes the player's current offer discount, and the SpecialOffer parameter
		// carries either that number or "-1" as a string.
		int GetOfferDiscount = -1;
		if(NonMonoSingleton<DiscountOffersConfig>.Instance.GetOfferByProductID(result.product.id) != null) {
			GetOfferDiscount = Singletone<PlayerData>.Instance.GetOfferDiscountByID();
		}

		if (result.isSuccess) {
			Dictionary<string, object> Parms = new Dictionary<string, object>();
			Parms.Add("ItemID", result.product.id);
			Parms.Add("Type", "Real");
			Parms.Add("LastPlayedTrack", NonMonoSingleton<TracksConfig>.Instance.LastPlayedTrack.Index);
			Parms.Add("CurrentCoins", Singletone<MoneyController>.Instance.CurrentMoneyQuantity);
			Parms.Add("Bike", Singletone<PlayerData>.Instance.CurrentBikeId);
			Parms.Add("BikeUpgrade", Singletone<PlayerData>.Instance.GetBikeLevel(Singletone<PlayerData>.Instance.CurrentBikeId));
			Parms.Add("SpecialOffer", GetOfferDiscount.ToString());
			
			ST_AnalyticManager.SendEvent(EventName.Purchase, Parms);
			ST_AnalyticManager.Transaction(result.product.id, System.Convert.ToDecimal(result.product.ActualPriceValue), result.product.CurrencyCode);
			// A successful real-money purchase turns interstitials off for the player.
			Singletone<PlayerData>.Instance.IsIntersticialsEnabled = false;
		}

		Singletone<PlayerData>.Instance.PurchaseCount++;
		ST_AnalyticManager.SendEvent("Transaction " + result.product.id, "Combo", Singletone<PlayerData>.Instance.PurchaseCount.ToString());

        Debug.Log("Product " + result.product.id + " purchase Success");

        SuccesPurchaseEvent();

        Singletone<PopUpController>.Instance.ShowPopUp(PopUp.purchase_well);
    }

    /// <summary>
    /// The refunded product id is sent down the same grant path a restore uses, with IsRestored
    /// true.
    /// </summary>
    public void RefundItem(ST_RefundedItem refund) {        
        ParcePurchases(refund.ProdcuctId, true);
    }

    /// <summary>
    /// Checks three configs independently, so one id can match several and each match is applied.
    /// Store templates go to ProcessStoreProduct and track blocks are unlocked. Bikes are unlocked,
    /// and are also made current with a bike analytics event unless IsRestored is set. An id that
    /// matches nothing has no effect.
    /// </summary>
    private void ParcePurchases(string PurchasedProductId, bool IsRestored = false) {
        if(NonMonoSingleton<ST_ProductConfig>.Instance.HasProduct(PurchasedProductId)) {
            ProcessStoreProduct(NonMonoSingleton<ST_ProductConfig>.Instance.GetProductTemplate(PurchasedProductId));
        }
        
        TrackBlockTemplate tpl = NonMonoSingleton<TrackBlocksConfig>.Instance.GetBlockByProductId(PurchasedProductId);
        if (tpl != null) {
            Singletone<UnlockController>.Instance.ProcessUnlockBlock(tpl);
        }
        
        
        BikeTemplate bikeTpl = NonMonoSingleton<BikesConfig>.Instance.GetBikeTemplateByProductId(PurchasedProductId);
        if (bikeTpl != null) {

            if (!IsRestored) {
                Singletone<PlayerData>.Instance.CurrentBikeId = bikeTpl.Id;
                ST_AnalyticManager.SendEvent("Bike " + bikeTpl.Id, Singletone<PlayerData>.Instance.SessionCounter.ToString(), "Real");
            } 

            Singletone<UnlockController>.Instance.ProcessUnlockBike(bikeTpl);
                
        }
    }
    
    /// <summary>
    /// Coin products add Quantity coins and send an analytics event. Specials and discounts are
    /// granted by id in their own switches, which ignore Quantity. Every other item type adds
    /// Quantity of that item to the inventory.
    /// </summary>
    private void ProcessStoreProduct(ST_ProductTemplate tpl) {
        if(tpl.ItemID == ST_Item.Coin) {            
            
			ST_AnalyticManager.SendEvent("Purchase", tpl.ItemID.ToString(), tpl.Quantity.ToString());
            Singletone<MoneyController>.Instance.AddMoney(tpl.Quantity, ST_MoneyRewardType.Purchase);
        } else if (tpl.ItemID ==  ST_Item.Speacials) {
			ParceSpeacials(tpl);
        } else if(tpl.ItemID == ST_Item.Discounts) {
			ParceDiscounts(tpl);
        } else {
            Singletone<InventoryController>.Instance.AddItemQuantity(tpl.ItemID, tpl.Quantity);
        }

        Debug.Log(tpl.Quantity +" "+ tpl.ItemID + " Items addd.");
    }
    
    /// <summary>
    /// Ragerover, fastmax and maddaddy grant 150000, 22000 and 10000 coins respectively. Each of
    /// the three also unlocks its bike, runs ProcessBikeUpgrade with 5 and unlocks three
    /// customization items. Torpedo, flashblade and nuker only unlock the bike. Ids not listed fall
    /// through without effect.
    /// </summary>
    private void ParceDiscounts(ST_ProductTemplate tpl) {
        switch (tpl.Id)
        {
			case RAGEROVER_SPECIAL_30:
			case RAGEROVER_SPECIAL_50:
			case RAGEROVER_SPECIAL_70:

				Singletone<MoneyController>.Instance.AddMoney(150000, ST_MoneyRewardType.Purchase);
				BikeTemplate ragerover = NonMonoSingleton<BikesConfig>.Instance.GetBikeTemplate("ragerover");
				
				Singletone<UnlockController>.Instance.ProcessUnlockBike(ragerover);
				Singletone<UpgradeController>.Instance.ProcessBikeUpgrade(ragerover, 5);
				Singletone<UnlockController>.Instance.UnlockCustomizationtem("SkullHelmet");
				Singletone<UnlockController>.Instance.UnlockCustomizationtem("SkullBody");
				Singletone<UnlockController>.Instance.UnlockCustomizationtem("SkullLegs");
				break;
			case FASTMAX_SPECIAL_30:
			case FASTMAX_SPECIAL_50:
			case FASTMAX_SPECIAL_70:

				Singletone<MoneyController>.Instance.AddMoney(22000, ST_MoneyRewardType.Purchase);
				BikeTemplate fastmax = NonMonoSingleton<BikesConfig>.Instance.GetBikeTemplate("fastmax");
				
				Singletone<UnlockController>.Instance.ProcessUnlockBike(fastmax);
				Singletone<UpgradeController>.Instance.ProcessBikeUpgrade(fastmax, 5);
				Singletone<UnlockController>.Instance.UnlockCustomizationtem("GreenStan");
				Singletone<UnlockController>.Instance.UnlockCustomizationtem("GreenLegs");
				Singletone<UnlockController>.Instance.UnlockCustomizationtem("GreenBody");
				break;
			case MADDADDY_SPECIAL_30:
			case MADDADDY_SPECIAL_50:
			case MADDADDY_SPECIAL_70:

				Singletone<MoneyController>.Instance.AddMoney(10000, ST_MoneyRewardType.Purchase);
				BikeTemplate maddaddy = NonMonoSingleton<BikesConfig>.Instance.GetBikeTemplate("maddaddy");
				
				Singletone<UnlockController>.Instance.ProcessUnlockBike(maddaddy);
				Singletone<UpgradeController>.Instance.ProcessBikeUpgrade(maddaddy, 5);
				Singletone<UnlockController>.Instance.UnlockCustomizationtem("Graphite");
				Singletone<UnlockController>.Instance.UnlockCustomizationtem("PitBikeBody");
				Singletone<UnlockController>.Instance.UnlockCustomizationtem("PitBikeLegs");				
				break;
			case TORPEDO_30:
			case TORPEDO_50:
			case TORPEDO_70:

				BikeTemplate torpedo = NonMonoSingleton<BikesConfig>.Instance.GetBikeTemplate("torpedo");
				Singletone<UnlockController>.Instance.ProcessUnlockBike(torpedo);

				break;
			case FLESHBLADE_30:
			case FLESHBLADE_50:
			case FLESHBLADE_70:

				BikeTemplate fleshblade = NonMonoSingleton<BikesConfig>.Instance.GetBikeTemplate("flashblade");
				Singletone<UnlockController>.Instance.ProcessUnlockBike(fleshblade);
				break;
			case NUKER_30:
			case NUKER_50:
			case NUKER_70:

				BikeTemplate nuker = NonMonoSingleton<BikesConfig>.Instance.GetBikeTemplate("nuker");
				Singletone<UnlockController>.Instance.ProcessUnlockBike(nuker);
				break;
        }
    }
	
	/// <summary>
	/// Grants the same packs as the matching discount cases in ParceDiscounts, for the undiscounted
	/// ids, so a change to a pack has to be made in both switches.
	/// </summary>
	private void ParceSpeacials(ST_ProductTemplate tpl) {
        switch (tpl.Id) {
		case RAGEROVER_SPECIAL:

			Singletone<MoneyController>.Instance.AddMoney(150000, ST_MoneyRewardType.Purchase);
			BikeTemplate ragerover = NonMonoSingleton<BikesConfig>.Instance.GetBikeTemplate("ragerover");
			
			Singletone<UnlockController>.Instance.ProcessUnlockBike(ragerover);
			Singletone<UpgradeController>.Instance.ProcessBikeUpgrade(ragerover, 5);
			Singletone<UnlockController>.Instance.UnlockCustomizationtem("SkullHelmet");
			Singletone<UnlockController>.Instance.UnlockCustomizationtem("SkullBody");
			Singletone<UnlockController>.Instance.UnlockCustomizationtem("SkullLegs");
			break;
		case FASTMAX_SPECIAL:

			Singletone<MoneyController>.Instance.AddMoney(22000, ST_MoneyRewardType.Purchase);
			BikeTemplate fastmax = NonMonoSingleton<BikesConfig>.Instance.GetBikeTemplate("fastmax");
			
			Singletone<UnlockController>.Instance.ProcessUnlockBike(fastmax);
			Singletone<UpgradeController>.Instance.ProcessBikeUpgrade(fastmax, 5);
			Singletone<UnlockController>.Instance.UnlockCustomizationtem("GreenStan");
			Singletone<UnlockController>.Instance.UnlockCustomizationtem("GreenLegs");
			Singletone<UnlockController>.Instance.UnlockCustomizationtem("GreenBody");
			break;
		case MADDADDY_SPECIAL:

			Singletone<MoneyController>.Instance.AddMoney(10000, ST_MoneyRewardType.Purchase);
			BikeTemplate maddaddy = NonMonoSingleton<BikesConfig>.Instance.GetBikeTemplate("maddaddy");
			
			Singletone<UnlockController>.Instance.ProcessUnlockBike(maddaddy);
			Singletone<UpgradeController>.Instance.ProcessBikeUpgrade(maddaddy, 5);
			Singletone<UnlockController>.Instance.UnlockCustomizationtem("Graphite");
			Singletone<UnlockController>.Instance.UnlockCustomizationtem("PitBikeBody");
			Singletone<UnlockController>.Instance.UnlockCustomizationtem("PitBikeLegs");
			break;
        }
    }
    
    /// <summary>
    /// Only sends the request; nothing is granted here.
    /// </summary>
    private void ValidateAndroidPurchase(GooglePurchaseTemplate Google_PurchaseInfo) {
        WS_Purchase PurchaseService = new WS_Purchase(Google_PurchaseInfo);
        PurchaseService.Send();   
    }

    /// <summary>
    /// The award key is the SKU itself, stored as a PlayerData key.
    /// </summary>
    private bool IsProductWasAwarded(string sku) {
        return Singletone<PlayerData>.Instance.HasKey(sku);
    }

    private void SetProdcutAwardState(string sku) {
        Singletone<PlayerData>.Instance.SetKey(sku);
    }

	/// <summary>
	/// Treats the whole callback string as a product id.
	/// </summary>
	public void PayCallback(string str) {
		ParcePurchases(str);
	}
}
