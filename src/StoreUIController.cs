/*
 * Runs the store overlay. It indexes its child sections and tab buttons by section type, and when
 * a tab is chosen it switches the visible section, scroll content, info text and ad icon. It
 * slides the panel in or out through the animator's Visible flag. Static events tell other code
 * when the store shows or hides and forward pointer and arrow-button input. The money label
 * follows MoneyController changes, and video-ad callbacks grant helmets or coins. Awake must build
 * both maps before any SetSection call, since every lookup uses the dictionary indexer.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;


public class StoreUIController : SingletonePrefab<StoreUIController>
{
	public List<ST_PoductUI> AllProducts = new List<ST_PoductUI>();
	
	public Animator animator;
	
	public Text MoneyText;
	
	private RectTransform ScrollRectContentRectTransform;
	
	public GameObject ContentHelmets;
	
	public GameObject ComingSoon;
	
	public GameObject ContentMoney;
	
	public Text InfoText;
	
	public ScrollRect ScrollRectContent;
	
	public Camera CanvasCamera;
	
	public GameObject StorePanelAnchor;
	
	public GameObject BottomLeftAnchor;
	
	public GameObject StoreInfoPanel;
	
	private float MoveSpeed;
	
	private bool _IsOnScreen;
	
	private List<GameObject> CurrentContent = new List<GameObject>();
	
	private bool ContentIsMoving;
	
	private StoreCheckButton CurrentButton;
	
	private StoreSectionUI CurrentSection;
	
	private Dictionary<StoreSections, StoreCheckButton> StoreCheckButtonsCollection = new Dictionary<StoreSections, StoreCheckButton>();
	
	private Dictionary<StoreSections, StoreSectionUI> StoreSectionsCollection = new Dictionary<StoreSections, StoreSectionUI>();
	
	public bool IsContentScrolling;

	private const string HelmetInfoToken = "helmet_info";

	private const string EnergyInfoToken = "energy_info";

	private const string ComingSoonInfoToken = "comingsoon_info";

	private const string MoneyInfoToken = "coins_info";

	public static event Action ActionStoreHide = delegate { };
	
	public static event Action ActionStoreShow = delegate { };
	
	public static event Action PointerDownAction = delegate { };
	
	public static event Action PointerUpAction = delegate { };
	
	public static event Action LeftButtonClick = delegate { };
	
	public static event Action RightButtonClick = delegate { };
	
	private void Awake()
	{
		// Passing true includes inactive children, so sections hidden at startup are still
		// registered.
		StoreSectionUI[] sections = base.GetComponentsInChildren<StoreSectionUI>(true);

		foreach (StoreSectionUI section in sections)
		{
			this.AddStoreSection(section);
		}

		StoreCheckButton[] buttons = base.GetComponentsInChildren<StoreCheckButton>(true);

		foreach (StoreCheckButton button in buttons)
		{
			// Keeps the first button found for each section and ignores later duplicates, as
			// AddStoreSection does for sections.
			if (!this.StoreCheckButtonsCollection.ContainsKey(button.Section))
			{
				this.StoreCheckButtonsCollection.Add(button.Section, button);
			}
		}

		// The hierarchy must contain a coins button and a coins section, or these lookups throw.
		// They seed the current state so the first SetSection has something to uncheck and hide.
		this.CurrentButton = this.StoreCheckButtonsCollection[StoreSections.coins];
		this.CurrentSection = this.StoreSectionsCollection[StoreSections.coins];
		// Shows the balance immediately instead of waiting for the first change event.
		this.HandleMoneyChanged(Singletone<MoneyController>.Instance.CurrentMoneyQuantity);
		MoneyController.MoneyChanged += this.HandleMoneyChanged;
	}
	
	private void Start()
	{
		// Any tab button being checked routes back into SetSection.
		StoreCheckButton.WasCheckedEvent += this.UpdateButtons;
	}

	private void OnDestroy()
	{
		StoreCheckButton.WasCheckedEvent -= this.UpdateButtons;
		MoneyController.MoneyChanged -= this.HandleMoneyChanged;
	}
	
	private void FixedUpdate()
	{
		if (this.ContentIsMoving)
		{
			this.ScrollRectContentRectTransform.anchoredPosition = new Vector2(this.ScrollRectContentRectTransform.anchoredPosition.x + this.MoveSpeed, this.ScrollRectContentRectTransform.anchoredPosition.y);
		}
	}
	
	public void PointerDownActionHandler()
	{
		if (StoreUIController.PointerDownAction != null)
		{
			StoreUIController.PointerDownAction();
		}
	}
	
	public void PointerUpActionHandler()
	{
		if (StoreUIController.PointerUpAction != null)
		{
			StoreUIController.PointerUpAction();
		}
	}
	
	public void LeftButtonClickHandler()
	{
		if (StoreUIController.LeftButtonClick != null)
		{
			StoreUIController.LeftButtonClick();
		}
	}
	
	public void RightButtonClickHandler()
	{
		if (StoreUIController.RightButtonClick != null)
		{
			StoreUIController.RightButtonClick();
		}
	}
	
	public void ShowStoreCoins()
	{
		this.ShowStore(StoreSections.coins);
	}
	
	/// <summary>
	/// The section is switched even when the store is already visible; only the product refresh,
	/// the animation and the show event are skipped then.
	/// </summary>
	public void ShowStore(StoreSections section = StoreSections.coins)
	{
		this.SetSection(section);

		if (this._IsOnScreen)
		{
			return;
		}

		this.UpdateProductsUI();
		this.animator.SetBool("Visible", true);
		this._IsOnScreen = true;

		if (StoreUIController.ActionStoreShow != null)
		{
			StoreUIController.ActionStoreShow();
		}
	}
	
	public void HideStore()
	{
		this.animator.SetBool("Visible", false);
		this._IsOnScreen = false;

		if (StoreUIController.ActionStoreHide != null)
		{
			StoreUIController.ActionStoreHide();
		}
	}
	
	public StoreCheckButton GetCurrentButton
	{
		get
		{
			return this.CurrentButton;
		}
	}
	
	public void RegisterProduct(ST_PoductUI prod)
	{
		this.AllProducts.Add(prod);
	}
	
	public void OnScrollVectorChange(Vector2 vec)
	{
	}
	
	public void SetSection(StoreSections sect)
	{
		Debug.Log("+++ SetSection:" + sect);

		// The current ad icon is locked before the icon for the new section is chosen; sections
		// other than coins and helmets hide the video icon.
		Adunion4Unity.Instance.LockCurrentIcon();

		switch (sect)
		{
			case StoreSections.coins:
				Adunion4Unity.Instance.ShowCoinIcon(50, 1);
				break;
			case StoreSections.helmets:
				Adunion4Unity.Instance.ShowVideoIcon("helmet_icon");
				break;
			default:
				Adunion4Unity.Instance.HiddenVideoIcon();
				break;
		}
		// The previous section and button are hidden and unchecked before the new ones are looked
		// up; a section with no entry in either map throws here.
		if (this.CurrentSection != null)
		{
			this.CurrentSection.gameObject.SetActive(false);
		}
		this.CurrentSection = this.StoreSectionsCollection[sect];
		this.CurrentSection.gameObject.SetActive(true);
		if (this.CurrentButton != null)
		{
			this.CurrentButton.Uncheck();
		}
		this.CurrentButton = this.StoreCheckButtonsCollection[sect];
		this.CurrentButton.Check();

		switch (sect)
		{
			case StoreSections.helmets:
				// Helmets get no scroll content, so the scroll rect moves nothing. Coins scroll
				// the money list, and every other section scrolls the coming-soon placeholder.
				this.ScrollRectContent.content = null;
				this.InfoText.text = SA_Singleton<LocalizationController>.instance.GetLocalizedString(HelmetInfoToken);
				break;
			case StoreSections.coins:
				this.ScrollRectContent.content = this.ContentMoney.GetComponent<RectTransform>();
				this.InfoText.text = SA_Singleton<LocalizationController>.instance.GetLocalizedString(MoneyInfoToken);
				break;
			default:
				this.ScrollRectContent.content = this.ComingSoon.GetComponent<RectTransform>();
				this.InfoText.text = SA_Singleton<LocalizationController>.instance.GetLocalizedString(ComingSoonInfoToken);
				break;
		}
		this.InfoText.font = SA_Singleton<LocalizationController>.instance.GetFont(this.InfoText);
		// Without the true flag GetComponentsInChildren skips inactive objects, so only active
		// products under the scroll rect are gathered.
		ST_PoductUI[] products = this.ScrollRectContent.GetComponentsInChildren<ST_PoductUI>();
		this.CurrentContent.Clear();

		foreach (ST_PoductUI product in products)
		{
			this.CurrentContent.Add(product.gameObject);
		}

		if (this.ScrollRectContent.content != null)
		{
			this.ScrollRectContentRectTransform = this.ScrollRectContent.content.GetComponent<RectTransform>();
		}
		// Resetting this flag lets the back button close the store again.
		this.IsContentScrolling = false;
	}
	
	public void UpdateButtons(StoreCheckButton btn)
	{
		this.SetSection(btn.Section);
	}
	
	public void PlayClickSound()
	{
		ESoundManager.PlaySound(GameConfig.CLICK_SOUND);
	}
	
	public bool IsOnScreen
	{
		get
		{
			return this._IsOnScreen;
		}
	}
	
	public void OnButtonAdClick()
	{
		Debug.Log("+++ StoreUIController.ad");
		ST_AnalyticManager.SendEvent("AdView", "Store", Singletone<PlayerData>.Instance.SessionCounter.ToString());
		// Logs the view with the session count, then requests a rewarded video worth 300 coins
		// tagged with the store placement.
		SA_Singleton<ST_AdMediationController>.Instance.StartVideoAd(new AdRewardTemplate(AdRewardType.coins, 300), "Store");
	}
	
	public void OnButtonOfferWallClick()
	{
	}
	
	public void OnBackButtonClick()
	{
		Debug.Log("+++ Store OnBackButtonClick");

		// The video icon is hidden unless ShowLockIcon returns true, and this happens even when
		// scrolling then blocks the close.
		if (!Adunion4Unity.Instance.ShowLockIcon())
		{
			Adunion4Unity.Instance.HiddenVideoIcon();
		}

		if (this.IsContentScrolling)
		{
			return;
		}

		this.HideStore();
		this.PlayClickSound();
	}
	
	private void HandleMoneyChanged(int money)
	{
		this.MoneyText.text = money.ToString();
	}
	
	private void AddStoreSection(StoreSectionUI section)
	{
		if (!this.StoreSectionsCollection.ContainsKey(section.sectionType))
		{
			this.StoreSectionsCollection.Add(section.sectionType, section);
		}
	}
	
	private void UpdateProductsUI()
	{
		foreach (ST_PoductUI product in this.AllProducts)
		{
			// Destroyed products compare equal to null in Unity and are skipped rather than
			// removed.
			if (product != null)
			{
				product.UpdateProduct();
			}
		}
	}

	private void Update()
	{
		// Polled every frame: a tap on the helmet icon shown by SetSection starts a video ad and
		// registers VideoCallback_Helmet as its reward callback.
		if (Adunion4Unity.Instance.ClickTheSDKImg("helmet_icon"))
		{
			Adunion4Unity.Instance.ShowVideoAd("28");
			AdVedioCallBack.Instance.SetCallback(VideoCallback_Helmet);
		}
	}

	public void VideoCallback_Helmet()
	{
		Singletone<InventoryController>.Instance.AddItemQuantity(ST_Item.Helmet, 3);
		Adunion4Unity.Instance.Toast("Congratulation! Get helmet X 3 ");
	}

	public void VideoCallback_StoreCoin()
	{
		// The PlayerPrefs key AdPrize can override the reward amount; without it 1500 coins are
		// granted.
		int prize = PlayerPrefs.GetInt("AdPrize", 1500);
		Singletone<MoneyController>.Instance.AddMoney(prize, ST_MoneyRewardType.AdvertisingReward);
		Adunion4Unity.Instance.Toast("Congratulation ! Get reward coins:" + prize);
	}
}
