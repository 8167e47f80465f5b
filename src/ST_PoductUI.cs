/*
 * Shows one store product's price and quantity, adds a discount badge beside the price when an
 * offer applies, and starts its purchase. Start looks up the product template by produstId and
 * registers with StoreUIController, and OnEnable rebuilds the badge. Localization updates reapply
 * the price text. A buy click sends either the discounted or the plain product to the billing
 * manager, then clears the store's scrolling flag half a second later.
 */
using UnityEngine;
using UnityEngine.UI;

public class ST_PoductUI : LangUpdateListener 
{
    public string produstId;

    public Text price;

    public Text QuantityAndName;

    protected ST_ProductTemplate tepmlate;

    DiscountOfferTemplate offerTpl;

    DiscountOfferPanel dof;

	protected override void Start () {
        tepmlate = NonMonoSingleton<ST_ProductConfig>.Instance.GetProductTemplate(produstId);
        StoreUIController.Instance.RegisterProduct(this);

        base.Start();
	}

    private void OnEnable()
    {
        TryToCreateOfferPanel();
    }

    /// <summary>
    /// Unity calls OnEnable before Start on first activation, so this method relies only on
    /// produstId and never on tepmlate.
    /// </summary>
    void TryToCreateOfferPanel()
        {
        if (Singletone<PlayerData>.Instance.GetOfferDiscountByID() == 0)
        {
            return;
        }

        // Destroying the previous badge stops repeated enables from stacking panels under the
        // price.
        if (dof != null)
        {
            Destroy(dof.gameObject);
            dof = null;
        }

        offerTpl = NonMonoSingleton<DiscountOffersConfig>.Instance.GetOfferByProductID(produstId);
                
        if (offerTpl != null && offerTpl.IsOffereAvaliableForBuy())
        {
            dof = ResourcesManager.LoadDiscountOfferPanel();

            if (dof == null)
            {
                return;
            }

            dof.CreatePanel(offerTpl);

            dof.transform.SetParent(price.transform.parent.transform);

            if (offerTpl.ProductId.Equals("item_coin5"))
            {
                dof.transform.localScale = Vector3.one * 1.1f;
            }
            else
            {
                dof.transform.localScale = Vector3.one * 1.3f;
            }

            // Reparenting keeps world coordinates, so local z is reset to 0 to place the badge in
            // the price's plane.
            dof.transform.localPosition = new Vector3(dof.transform.localPosition.x, dof.transform.localPosition.y, 0);

            var r = price.GetComponent<RectTransform>();
            // Anchors the badge at the top-right corner of the price text's local rect.
            dof.GetComponent<RectTransform>().anchoredPosition = new Vector2(r.rect.xMax, r.rect.yMax);
        }
    }

    void SetPrice()
    {
        if (offerTpl != null && offerTpl.IsOffereAvaliableForBuy()) // player has a discount, show it
        {
            price.text = tepmlate.GetLocalizedPrice(Singletone<PlayerData>.Instance.GetOfferNameSpecificator());
        }
        else
        {
            // Without an available offer, an empty specifier is passed instead of the player's.
            price.text = tepmlate.GetLocalizedPrice(string.Empty);
        }
    }

    public void UpdateProduct()
    {
        SetPrice();

        if (QuantityAndName != null)
        {
            QuantityAndName.text = tepmlate.Quantity.ToString();
        }
    }

    protected override Text MainTextFiled
    {
        get
        {
            return price;
        }
    }

    protected override void OnLocalizationUpdate()
    {
        base.OnLocalizationUpdate();
        UpdateProduct();
    }

    public void OnBuyClick()
    {
        Debug.Log("TRYING PURAHSE: " + gameObject.name + "\tid:" + tepmlate.Id);
        
        if (offerTpl != null && offerTpl.IsOffereAvaliableForBuy()) //player has a discount
        {
            // The discounted purchase goes by an id string made of the template id plus the
            // player's offer specifier, not by the template object.
            Singletone<ST_BillingManager>.Instance.Purchase(tepmlate.Id + Singletone<PlayerData>.Instance.GetOfferNameSpecificator());
        }
        else
        {
            Singletone<ST_BillingManager>.Instance.Purchase(tepmlate);
        }



        // Invoke finds the method by its name string, so renaming OnBuyClickAction breaks this
        // call without a compile error.
        Invoke("OnBuyClickAction", 0.5f);
    }

    private void OnBuyClickAction()
    {
        StoreUIController.Instance.IsContentScrolling = false;
    }
}
