// Stand-in for the Ultimate Mobile billing service: the store connects, and nothing is paid unless a test sets Paid.
using System;
using System.Globalization;
using UnityEngine;

public class UM_InAppPurchaseManager : SA_Singleton<UM_InAppPurchaseManager>
{
	/// <summary>
	/// False: no product is paid for. Only a test sets it to true; no setting, file or start does.
	/// </summary>
	public static bool Paid = false;

	public static event Action<UM_BillingConnectionResult> OnBillingConnectFinishedAction = delegate { };
	public static event Action<UM_PurchaseResult> OnPurchaseFlowFinishedAction = delegate { };

	private bool _IsConnecting;

	void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}

	/// <summary>
	/// Connects to the store; the answer comes on the next frame, after the caller has subscribed.
	/// </summary>
	public void Init()
	{
		_IsConnecting = true;
	}

	void Update()
	{
		if (!_IsConnecting)
		{
			return;
		}
		_IsConnecting = false;
		UM_BillingConnectionResult result = new UM_BillingConnectionResult();
		result.isSuccess = true;
		OnBillingConnectFinishedAction(result);
	}

	public UM_InAppProduct GetProductById(string id)
	{
		foreach (UM_InAppProduct product in UltimateMobileSettings.Instance.InAppProducts)
		{
			if (product.id == id)
			{
				return product;
			}
		}
		return null;
	}

	public UM_InAppProduct GetProductByAndroidId(string androidId)
	{
		foreach (UM_InAppProduct product in UltimateMobileSettings.Instance.InAppProducts)
		{
			if (product.AndroidId == androidId)
			{
				return product;
			}
		}
		return null;
	}

	public bool IsProductPurchased(string id)
	{
		return Paid && GetProductById(id) != null;
	}

	/// <summary>
	/// Reports every owned non-consumable product again as a finished purchase; unpaid, nothing is owned.
	/// </summary>
	public void RestorePurchases()
	{
		foreach (UM_InAppProduct product in UltimateMobileSettings.Instance.InAppProducts.ToArray())
		{
			if (product.IsConsumable || !IsProductPurchased(product.id))
			{
				continue;
			}
			UM_PurchaseResult result = new UM_PurchaseResult();
			result.isSuccess = true;
			result.product = product;
			result.Google_PurchaseInfo = AndroidInAppPurchaseManager.Instance.Inventory.GetPurchaseDetails(product.AndroidId);
			OnPurchaseFlowFinishedAction(result);
		}
	}
}

public class UM_InAppProduct
{
	public string id;
	public string AndroidId;
	public string IOSId;
	public bool IsConsumable;
	public string CurrencyCode = "USD";

	/// <summary>
	/// The price the game registers for the product (e.g. "0.99$"); the store stand-in has no price of its own.
	/// </summary>
	public string ActualPrice;

	public UM_InAppProduct(string id)
	{
		this.id = id;
		AndroidId = id;
		IOSId = id;
	}

	public string LocalizedPrice
	{
		get { return ActualPrice; }
	}

	/// <summary>
	/// The number in ActualPrice, e.g. 0.99 for "0.99$"; 0 when there is none.
	/// </summary>
	public float ActualPriceValue
	{
		get
		{
			if (string.IsNullOrEmpty(ActualPrice))
			{
				return 0f;
			}
			string digits = string.Empty;
			foreach (char c in ActualPrice)
			{
				if (char.IsDigit(c) || c == '.')
				{
					digits += c;
				}
				else if (c == ',')
				{
					digits += '.';
				}
			}
			float value;
			return float.TryParse(digits, NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : 0f;
		}
	}

	public GoogleProductTemplate AndroidTemplate
	{
		get
		{
			GoogleProductTemplate tpl = new GoogleProductTemplate();
			tpl.SKU = AndroidId;
			tpl.LocalizedPrice = LocalizedPrice;
			tpl.PriceAmountMicros = (long)Math.Round(ActualPriceValue * 1000000.0);
			tpl.PriceCurrencyCode = CurrencyCode;
			return tpl;
		}
	}
}
