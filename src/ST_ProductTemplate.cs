/*
 * Store product entry whose price is either a coin amount or a billing store price, chosen by
 * CurrencyType.
 */
using System;

[Serializable]
public class ST_ProductTemplate
{

    public string Id;
    public string Token;
    public ST_Item ItemID;
    public int Quantity;
    public int Price;
    private string _StringPrice;

    public ST_CurrencyType CurrencyType;


    public string StringPrice { 
        get { return _StringPrice; }
        set 
        { 
            _StringPrice = value;
            // Price is parsed only for coin products, so CurrencyType must be set before
            // StringPrice. Non-numeric text makes Convert.ToInt32 throw.
            if (CurrencyType == ST_CurrencyType.Coins)
            {
                Price = Convert.ToInt32(_StringPrice);
            }
        } 
    }


    public string GetLocalizedPrice(string discount = "")
    {
        if (CurrencyType == ST_CurrencyType.Coins)
        {
            return Price.ToString();
        }
        // Other currencies ask the billing manager, with the discount text appended to the product
        // id.
        return Singletone<ST_BillingManager>.Instance.GetProductPrice(Id + discount);

    }

    public string LocalizedTitle
    {
        get { return SA_Singleton<LocalizationController>.instance.GetLocalizedString(Token); }
    }

}
