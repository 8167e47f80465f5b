// Stand-in for the Android Native billing inventory (AndroidInAppPurchaseManager): holds purchases only when a test has set UM_InAppPurchaseManager.Paid.
using System;
using UnityEngine;

public class AndroidInAppPurchaseManager : SA_Singleton<AndroidInAppPurchaseManager>
{
	private readonly AndroidInventory _Inventory = new AndroidInventory();

	public AndroidInventory Inventory
	{
		get { return _Inventory; }
	}
}

public class AndroidInventory
{
	/// <summary>
	/// The purchase of the product, or null when it is not paid for.
	/// </summary>
	public GooglePurchaseTemplate GetPurchaseDetails(string SKU)
	{
		UM_InAppProduct product = UM_InAppPurchaseManager.Instance.GetProductByAndroidId(SKU);
		if (product == null || !UM_InAppPurchaseManager.Instance.IsProductPurchased(product.id))
		{
			return null;
		}
		GooglePurchaseTemplate tpl = new GooglePurchaseTemplate();
		tpl.SKU = SKU;
		tpl.orderId = "order." + SKU;
		tpl.token = "token." + SKU;
		tpl.time = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
		return tpl;
	}

	public GoogleProductTemplate GetProductDetails(string SKU)
	{
		UM_InAppProduct product = UM_InAppPurchaseManager.Instance.GetProductByAndroidId(SKU);
		return product != null ? product.AndroidTemplate : null;
	}
}

public class GooglePurchaseTemplate
{
	public string SKU = string.Empty;
	public string orderId = string.Empty;
	public string packageName = string.Empty;
	public string developerPayload = string.Empty;
	public string signature = string.Empty;
	public string token = string.Empty;
	public long time;
}

public class GoogleProductTemplate
{
	public string SKU = string.Empty;
	public string LocalizedPrice = string.Empty;
	public long PriceAmountMicros;
	public string PriceCurrencyCode = string.Empty;
}
