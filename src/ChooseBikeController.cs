/*
 * Drives the garage bike-choosing screen. PlayerData.MenuBikeId is the bike being browsed and
 * CurrentBikeId is the one selected; CurrentBikeTeamplte always re-reads the browsed bike's
 * template from config. Prev/next, upgrade events and Start all go through UpdateBike, which
 * refreshes the level label, buttons, discount offer panel and arrows, then requests a new bike
 * model. While the model loads, browsing is locked. The load handler places the bike, refreshes
 * the UI and unlocks browsing. Ad buttons, clickable ad images polled in Update and video
 * callbacks grant coins or unlock bikes.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChooseBikeController : Singletone<ChooseBikeController> {
    public ChooseBikeInfoPanelUI InfoPanel;
	public Transform SpawnPoint;
	public GameObject PriceButton;
	public Text PriceText;
    public GameObject InstantButton;
    public Text InstantPriceText;
	public GameObject SelectButton;
    public GameObject BuyButton;

	public Canvas ChooseBikeWorldCanvas;

	public GameObject LockImage;
	public GameObject LockText;

    private GameObject _currentBike;
    public GameObject CurrentBike { get { return _currentBike; } }

    public event System.Action OnBikeSpawn = () => { };

    public GameObject PrevBikeButton;
    public GameObject NextBikeButton;
    public GameObject CustomizationButton;
    public GameObject UpgradeButton;
    public Text CurrentBikeLevel;

    /// <summary>
    /// Set by UpdateBike and cleared only when the bike model has loaded, so prev/next clicks are
    /// ignored while a spawn is pending.
    /// </summary>
    private bool NextBikeChooseLocked = false;

    private int CurrentBikeIndex = 0;

    /// <summary>
    /// Offer for the browsed bike, refreshed by TryToCreateOfferPanel. When it is available for
    /// purchase, price and purchase calls append the player's offer specificator to the product id.
    /// </summary>
    private DiscountOfferTemplate offerTpl;
    private DiscountOfferPanel dof = null;

    public BikeTemplate CurrentBikeTeamplte
    {
        get
        {
            return BikesConfig.Instance.GetBikeTemplate(Singletone<PlayerData>.Instance.MenuBikeId);
        }
    }

    void Start () {
		CurrentBikeIndex = BikesConfig.Instance.GetBikeTemplate(Singletone<PlayerData>.Instance.MenuBikeId).Index;
        UpdateBike();
        UpgradeController.ActionBikeUpgraded += HandleBikeUpgraded;
        UnlockController.ActionNewBikeUnlocked += HandleNewBikeUnlockedAction;
        UnlockController.ActionUnlockStateUpdated += HandleActionUnlockStateUpdated;
        LocalizationController.LocalizationUpdated += HandleLocalizationUpdated;
    }
    public void ShowChooseBikeUI()
    {
        Debug.Log("+++ ShowChooseBikeUI");
        // Resetting the ad callback type here makes WatchAdWithDelay take its own video ad path
        // rather than the mediation controller.
        Singletone<AdVedioCallBack>.Instance.type = AdVedioCallBack.AdType.ADTYPE_NULL;
        ChooseBikeWorldCanvas.enabled = true;
		InfoPanel.gameObject.SetActive (true);
		InfoPanel.ShowPanel (false);
    }

	public void HideChooseBikeUI()
    {
        Debug.Log("+++ HideChooseBikeUI");
        Adunion4Unity.Instance.HiddenVideoIcon();
        ChooseBikeWorldCanvas.enabled = false;
		InfoPanel.gameObject.SetActive (false);
		InfoPanel.HidePanel ();
    }
    void TryToCreateOfferPanel()
    {
        
        // A zero offer discount skips the whole refresh, leaving any previous panel and offerTpl
        // in place.
        if (Singletone<PlayerData>.Instance.GetOfferDiscountByID() == 0)
            return;
        // Only one offer panel exists at a time, so the previous one is destroyed before a new one
        // is built.
        if(dof!=null)
        {
            Destroy(dof.gameObject);
            dof = null;
        }

      
        offerTpl = DiscountOffersConfig.Instance.GetOfferByProductID(CurrentBikeTeamplte.ProductId);
        if (offerTpl != null && offerTpl.IsOffereAvaliableForBuy())
        {
            dof = ResourcesManager.LoadDiscountOfferPanel();
            if(dof==null)
            {
                return;
            }
            dof.CreatePanel(offerTpl);
            
            dof.transform.SetParent(InstantButton.transform);
            dof.transform.localScale = Vector3.one*1.3f;
            dof.transform.localPosition = new Vector3(dof.transform.localPosition.x, dof.transform.localPosition.y, 0); 
            dof.transform.localRotation = InstantButton.transform.localRotation;
            var rectTr = InstantButton.GetComponent<RectTransform>();

            // Pins the panel at the instant button's right edge, 50 units below its top edge,
            // scaled to 1.3 with z flattened to 0.
            dof.GetComponent<RectTransform>().anchoredPosition = new Vector2(rectTr.rect.xMax, rectTr.rect.yMax - 50);
        }

    }
    

    void UpdateArrows()
	{
		// The previous arrow is hidden on the first bike and the next arrow on the last. With five
		// bikes, index 4 hides the next arrow.
		if (CurrentBikeIndex == 0)
		{
			PrevBikeButton.SetActive(false);
		}
		else
		{
			PrevBikeButton.SetActive(true);
		}
		if (CurrentBikeIndex + 1 < BikesConfig.Instance.BikesList.Count)
		{
			NextBikeButton.SetActive(true);
		}
		else
		{
			NextBikeButton.SetActive(false);
		}
	}

	public void HideUpgradeButtons()
	{
		UpgradeButton.SetActive (false);
	}

	public void ShowUpgradeButtons()
	{
		UpgradeButton.SetActive (true);
	}

    private void NextBike()
	{
        if (NextBikeChooseLocked)
        {
            return;
        }
		// Re-derives the index from MenuBikeId rather than trusting the cached field, so an id
		// changed elsewhere is respected.
		CurrentBikeIndex = BikesConfig.Instance.GetBikeTemplate(Singletone<PlayerData>.Instance.MenuBikeId).Index;
		int newIndex = CurrentBikeIndex + 1;
		if (newIndex < BikesConfig.Instance.Bikes.Count)
		{
			BikeTemplate newTpl = BikesConfig.Instance.BikesList[newIndex];
            Singletone<PlayerData>.Instance.MenuBikeId = newTpl.Id;
			CurrentBikeIndex = newIndex;
			UpdateBike ();
		}
	}

	private void PrevBike()
	{
        if (NextBikeChooseLocked)
        {
            return;
        }
        CurrentBikeIndex = BikesConfig.Instance.GetBikeTemplate(Singletone<PlayerData>.Instance.MenuBikeId).Index;
		int newIndex = CurrentBikeIndex - 1;
		if (newIndex >= 0)
		{
			BikeTemplate newTpl = BikesConfig.Instance.BikesList[newIndex];
            Singletone<PlayerData>.Instance.MenuBikeId = newTpl.Id;
			CurrentBikeIndex = newIndex;
			UpdateBike ();
		}
	}


    void UpdateBike()
    {
        Debug.Log("+++ Current Bike ID:" + CurrentBikeTeamplte.Id);
        // Browsing stays locked until HandleActionBikeLoaded runs. UpdateSelectButton runs here
        // before the offer refresh and runs again from UpdateUI after the load, when offerTpl
        // reflects this bike.
        NextBikeChooseLocked = true;
        UpdateBikeInfo();
        UpdateSelectButton();
        TryToCreateOfferPanel();
        UpdateArrows();
        SpawnBike();
    }

    void UpdateSelectButton()
    {

        // An unlocked bike offers Select unless it is already the current bike, in which case all
        // three purchase buttons are hidden. Only this branch shows the upgrade button.
        if (CurrentBikeTeamplte.IsUnlocked)
        {
            SelectButton.SetActive(true);
            BuyButton.SetActive(false);
            InstantButton.SetActive(false);
            if (Singletone<PlayerData>.Instance.MenuBikeId.Equals(Singletone<PlayerData>.Instance.CurrentBikeId))
            {
                SelectButton.SetActive(false);
                BuyButton.SetActive(false);
                InstantButton.SetActive(false);
            }
            ShowUpgradeButtons();
            return;
        }
        else
		{
			// Backers bikes. Request via purchase
			if (CurrentBikeTeamplte.PurchaseAlternative == BikePurchaseAlternative.fb_login)
			{
				HideUpgradeButtons();
				SelectButton.SetActive(false);
                BuyButton.SetActive(false);
                InstantButton.SetActive(true);
                if (offerTpl != null && offerTpl.IsOffereAvaliableForBuy())
                {
                    InstantPriceText.text = Singletone<ST_BillingManager>.Instance.GetProductPrice(CurrentBikeTeamplte.ProductId + Singletone<PlayerData>.Instance.GetOfferNameSpecificator());
                }
                else
                {
                    InstantPriceText.text = Singletone<ST_BillingManager>.Instance.GetProductPrice(CurrentBikeTeamplte.ProductId);
                }
                return;
			}

			// Buy by real cash
			if (!CurrentBikeTeamplte.IsAvaliable)
			{
				if (offerTpl != null && offerTpl.IsOffereAvaliableForBuy())
				{
                    InstantPriceText.text = Singletone<ST_BillingManager>.Instance.GetProductPrice(CurrentBikeTeamplte.ProductId + Singletone<PlayerData>.Instance.GetOfferNameSpecificator());
                }
				else
				{
                    InstantPriceText.text = Singletone<ST_BillingManager>.Instance.GetProductPrice(CurrentBikeTeamplte.ProductId);
                }
				SelectButton.SetActive(false);
                BuyButton.SetActive(false);
                InstantButton.SetActive(true);
				HideUpgradeButtons();
				return;
			}

			// Remaining case: an available, still-locked bike is sold for coins or offered through
			// an alternative described by the lock text.
			if (CurrentBikeTeamplte.AvaliableByCoins)
			{
				// Buy by coins
				PriceText.text = CurrentBikeTeamplte.Price.ToString();
				SelectButton.SetActive(false);
                BuyButton.SetActive(true);
                InstantButton.SetActive(false);
            }
			else
			{
				// Request via Alternative
				SelectButton.SetActive(false);
                BuyButton.SetActive(false);
                InstantButton.SetActive(true);
				SetAlternativeText();
			}
			HideUpgradeButtons();
            return;
        }
    }

	void SpawnBike()
	{
		// Destroys the old model before requesting the new one, so only the latest bike stays in
		// the scene.
		if (_currentBike != null)
		{
			Destroy(_currentBike);
		}

        BikeFactory.CreateBike(Singletone<PlayerData>.Instance.MenuBikeId, BikeCreationMode.Garage);
		// The handler removes itself on its first call, so each spawn request handles one load
		// event.
		BikeFactory.ActionBikeLoaded += HandleActionBikeLoaded;
    }

    void SetAlternativeText()
	{
		LockText.SetActive(true);
		var label = LockText.GetComponent<LabelLocalizator>();
		switch (CurrentBikeTeamplte.PurchaseAlternative)
		{
		        case BikePurchaseAlternative.fb_like:
		        case BikePurchaseAlternative.fb_login:
			// Builds the token from the enum name; fb_like becomes "fb_like_info". Values not
			// listed keep the label's existing token but still re-localize.
			label.SetToken(CurrentBikeTeamplte.PurchaseAlternative + "_info");
				break;
		        case BikePurchaseAlternative.none:
			label.ClearText();
				break;
        }
        label.UpdateLocalization();
    }

    void UpdateUI()
    {
        // Unavailable bikes show the lock image and a message built from the "unlock_block" token
        // and the block's localized title.
        if (!CurrentBikeTeamplte.IsAvaliable)
        {
            LockImage.SetActive(true);
            LockText.SetActive(true);
            var label = LockText.GetComponent<LabelLocalizator>();
            label.SetToken("unlock_block", CurrentBikeTeamplte.Block.LocalizedTitle);
            label.UpdateLocalization();
        }
        else
        {
            LockImage.SetActive(false);
            LockText.SetActive(false);
        }

        UpdateSelectButton();
        InfoPanel.UpdateInfo ();
    }
public void WatchAd(){
 // Both clicks are deferred by 0.5 seconds through Invoke by method name, so renaming the target
 // methods breaks them silently.
 Invoke("WatchAdWithDelay",0.5f);
}

public void OnAlternativePurchaseClick(){
 Invoke("AlternativePurchaseAction",0.5f);
}

    void WatchAdWithDelay()
    {
        foreach(Transform ts in this.gameObject.GetComponentsInChildren<Transform>())
        {
            Debug.Log(ts.name);
        }
        Debug.Log("+++ WatchAdWithDelay");
        // ADTYPE_NULL is the state set when the screen opens. In that state it plays video ad "23"
        // and registers a coin reward callback; otherwise it starts a mediation video ad with the
        // default coin reward.
        if (Singletone<AdVedioCallBack>.Instance.type == AdVedioCallBack.AdType.ADTYPE_NULL)
        {
            
            {
                Adunion4Unity.Instance.ShowVideoAd("23");
                Singletone<AdVedioCallBack>.Instance.SetCallback(() =>
                 {
                     VideoCallback_GarageCoin();
                 });
            }
        }
        else
            ST_AdMediationController.Instance.StartVideoAd(new AdRewardTemplate(AdRewardType.coins, GameConfig.DEFAULT_AD_COINS_REWARD), "Garage");
    }
    void AlternativePurchaseAction() {

        Debug.Log("+++ AlternativePurchaseAction");
        // If bike is unlocked. Request advertising
        if (CurrentBikeTeamplte.IsUnlocked)
        {
            ST_AdMediationController.Instance.StartVideoAd(new AdRewardTemplate(AdRewardType.coins, GameConfig.DEFAULT_AD_COINS_REWARD), "Garage");
            return;
        }
        switch (CurrentBikeTeamplte.PurchaseAlternative)
        {
            case BikePurchaseAlternative.none:
                ST_AdMediationController.Instance.StartVideoAd(new AdRewardTemplate(AdRewardType.coins, GameConfig.DEFAULT_AD_COINS_REWARD), "Garage");
                break;
        }
    }

    void SelectBike()
    {
        // After this copy MenuBikeId equals CurrentBikeId, so UpdateUI hides the Select button.
        Singletone<PlayerData>.Instance.CurrentBikeId = Singletone<PlayerData>.Instance.MenuBikeId;
		UpdateUI ();
    }

	public void BuyBikeByCoins()
	{
		UnlockController.Instance.PurchaseBike(CurrentBikeTeamplte);
	}

    public void BuyBikeByRealCash()
    {
        if (offerTpl != null && offerTpl.IsOffereAvaliableForBuy())
        {
            // The offer specificator is appended to the product id only while the offer is
            // available for purchase.
            Singletone<ST_BillingManager>.Instance.Purchase(CurrentBikeTeamplte.ProductId + Singletone<PlayerData>.Instance.GetOfferNameSpecificator());
        }
        else
        {
            Singletone<ST_BillingManager>.Instance.Purchase(CurrentBikeTeamplte.ProductId);
        }
    }

    private void HandleActionBikeLoaded(Player player)
    {
        BikeFactory.ActionBikeLoaded -= HandleActionBikeLoaded;
        _currentBike = player.gameObject;
        // Places the new bike at the spawn point with identity rotation, then refreshes the UI
        // before notifying listeners and releasing the browsing lock.
        _currentBike.transform.position = SpawnPoint.transform.position;
        _currentBike.transform.rotation = Quaternion.identity;

        UpdateUI();
        OnBikeSpawn();
        NextBikeChooseLocked = false;
    }

    void HandleBikeUpgraded(BikeTemplate bike)
    {
        UpdateBike();
    }

    void HandleActionUnlockStateUpdated()
    {
        UpdateUI();

    }

    void HandleNewBikeUnlockedAction(BikeTemplate bike)
    {
        UpdateUI();
        // On the choose-bike screen, unlocking any bike except these three ids marks that a new
        // bike was bought.
        if (Singletone<PlayerData>.Instance.GarageState == GarageStates.ChooseBikeScreen)
        {
            string bikeId = bike.Id;
            string doomboomBikeId = "doomboom";
            string maddaddyBikeId = "maddaddy";
            string bertBikeId = "burrito";

            if (bikeId != doomboomBikeId && bikeId != maddaddyBikeId && bikeId != bertBikeId)
            {
                Singletone<PlayerData>.Instance.NewBikeWasBought = true;
            }

        }
    }

    void HandleLocalizationUpdated()
    {
        UpdateBikeInfo();

    }

    void UpdateBikeInfo()
    {
        // Level 0 clears the label; level 3 shows the localized "level_bike" text followed by ":
        // 3".
        if (CurrentBikeTeamplte.CurrentLevel != 0)
        {
            string levelString = LocalizationController.instance.GetLocalizedString("level_bike");
            int level = CurrentBikeTeamplte.CurrentLevel;
            CurrentBikeLevel.text = levelString + ": " + level;
        }
        else
        {
            CurrentBikeLevel.text = string.Empty;
        }
        CurrentBikeLevel.font = LocalizationController.instance.GetFont(CurrentBikeLevel);

        // Update Un Lock label
        if (!CurrentBikeTeamplte.IsAvaliable)
        {
            var label = LockText.GetComponent<LabelLocalizator>();
            label.SetToken("unlock_block", CurrentBikeTeamplte.Block.LocalizedTitle);
            label.UpdateLocalization();
        }
    }

    void OnDestroy()
    {
        UpgradeController.ActionBikeUpgraded -= HandleBikeUpgraded;
        // Also removes the load handler in case a bike spawn is still pending when this object is
        // destroyed.
        BikeFactory.ActionBikeLoaded -= HandleActionBikeLoaded;
        UnlockController.ActionNewBikeUnlocked -= HandleNewBikeUnlockedAction;
        UnlockController.ActionUnlockStateUpdated -= HandleActionUnlockStateUpdated;
        LocalizationController.LocalizationUpdated -= HandleLocalizationUpdated;
    }
    public void VideoCallback_Garage()           //车库换车观看
    {
        string bikeId = "";
        // Chooses the bike to unlock from the shown large icon name, then makes it current and
        // processes its unlock.
        if (Adunion4Unity.largeIcon.Contains("bike4_icon"))
            bikeId = "tenderlove";
        else
            bikeId = "ragerover";

        Singletone<PopUpController>.Instance.ShowPopUp(PopUp.purchase_well, null);
        Singletone<PlayerData>.Instance.CurrentBikeId = bikeId;
        Singletone<UnlockController>.Instance.ProcessUnlockBike(BikesConfig.Instance.GetBikeTemplate(bikeId));
    }
    public void Update()
    {
        // Polls both clickable ad images every frame; a click plays the matching video ad and
        // registers its reward callback.
        if (Adunion4Unity.Instance.ClickVagueImg("coin_icon")) 
        {
            Adunion4Unity.Instance.ShowVideoAd("27");
            Singletone<AdVedioCallBack>.Instance.SetCallback(() =>
            {
                VideoCallback_Coins();
            });
        }
        if (Adunion4Unity.Instance.ClickVagueImg("p24"))
        {
            Adunion4Unity.Instance.ShowVideoAd("24");
            Singletone<AdVedioCallBack>.Instance.SetCallback(() =>
            {
                Adunion4Unity.Instance.VideoCallback_Bike(() => { Adunion4Unity.Instance.ActionBike(); });
            });
        }
    }

    void VideoCallback_Weapon()
    {
        Adunion4Unity.Instance.VideoCallback_Weapon(VideoCallback_Garage);
    }
    public void VideoCallback_GarageCoin()           //车库奖励金币
    {
        // Coin reward comes from the "AdPrize" player pref, or 1500 when unset.
        int money = PlayerPrefs.GetInt("AdPrize", 1500);
        Singletone<MoneyController>.Instance.AddMoney(money, ST_MoneyRewardType.AdvertisingReward);
        Adunion4Unity.Instance.Toast("Congratulation ! Get reward coins:" + money);
    }
    public void VideoCallback_Coins()           //金币vige
    {
        int money = PlayerPrefs.GetInt("AdPrize", 1500);
        Singletone<MoneyController>.Instance.AddMoney(money, ST_MoneyRewardType.AdvertisingReward);
        Adunion4Unity.Instance.Toast("Congratulation ! Get reward coins:" + money);
    }
}
