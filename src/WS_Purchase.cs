/*
 * Forwards a Google Play purchase receipt to the server. It sends the template's SKU, package
 * name, order id, payload, signature, token and time. It adds the price and currency code, looked
 * up by SKU in the in-app purchase inventory.
 */
using UnityEngine;
using System.Collections.Generic;

public class WS_Purchase : WS_BasePackage
{
    public const string PackId = "GooglePurchase";
	
	
	public GooglePurchaseTemplate _tpl;
	
    public WS_Purchase (GooglePurchaseTemplate tpl) : base(WS_Purchase.PackId) 
    {
		_tpl = tpl;
    }

    public override Dictionary<string, object> GenerateData () 
	{
        Dictionary<string, object> data = new Dictionary<string, object>();
		
		data.Add("sku", SKU);				
		data.Add("package_name", _tpl.packageName);				
		data.Add("order_id", _tpl.orderId);				
		data.Add("developer_payload", _tpl.developerPayload);				
		data.Add("signature", _tpl.signature);				
		data.Add("token", _tpl.token);				
		data.Add("time", _tpl.time);				

		// Price is in micros, that is the price times one million, so 0.99 is sent as 990000. Both
		// lookups expect the SKU to be in the loaded inventory.
		data.Add("price",  AndroidInAppPurchaseManager.instance.Inventory.GetProductDetails(_tpl.SKU).PriceAmountMicros);				
		data.Add("currency_code", AndroidInAppPurchaseManager.instance.Inventory.GetProductDetails(_tpl.SKU).PriceCurrencyCode);				

        return data;
    }
	
	 public override bool AuthenticationRequired 
	{
        get
        {
            return false;
        }
    }
	
	
	/// <summary>
	/// Read-only access to the template's SKU, which GenerateData also uses for "sku".
	/// </summary>
	public string SKU {
		get {
			return  _tpl.SKU;
		}
	}
}
