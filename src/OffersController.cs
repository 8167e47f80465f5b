/*
 * Picks a discount offer tied to the current track and shows it as a popup, with the product price
 * on its second button. When the player has a discount, a badge panel is also attached to that
 * button. CheckForOffer scans every configured offer, and the chosen offer and badge are kept in
 * static fields. ClickCallback reads those fields to destroy the badge, dismiss the popup and, on
 * button index -1, start the purchase.
 */
using System;
using UnityEngine;

public class OffersController : MonoBehaviour
{
    private static DiscountOfferTemplate CurrentOffer;

    public static bool WasOffer
    {
        get
        {
            return CurrentOffer != null;
        }
    }

    private static DiscountOfferPanel dof;

    public static void CheckForOffer()
    {
        // Cleared first so that WasOffer reports false when no offer matches this track.
        CurrentOffer = null;
        int currentTrackNum = NonMonoSingleton<TracksConfig>.Instance.CurrentTrack.TrackNumber;
        foreach (DiscountOfferTemplate offer in NonMonoSingleton<DiscountOffersConfig>.Instance.Offers)
        {
            foreach (int trackNum in offer.Tracks)
            {                
                if (trackNum == currentTrackNum)
                { 
                    // An offer qualifies when IsOffereAvaliableForBuy returns false and its
                    // product is not yet unlocked for offers. Each qualifying offer gets its
                    // LastOfferTime stamped.
                    if (!offer.IsOffereAvaliableForBuy() && !Singletone<UnlockController>.Instance.IsItemForOfferUnlock(offer.ProductId))
                    {
                        offer.LastOfferTime = DateTime.Now;                        
                        CurrentOffer = offer;                        
                        // This break leaves only the inner track loop, so a later matching offer
                        // in config order overwrites CurrentOffer, and the last match wins.
                        break;
                    }
                }
            }
        }

        if (dof != null)
        {
            dof = null;
        }
		
        if (CurrentOffer != null)
        {
            PopUpTemplate template = SA_Singleton<PopUpConfig>.instance.GetPopUpTemplate(PopUp.discount_offer);
            template.Text = CurrentOffer.DescriptionToken;
            template.ImgName = CurrentOffer.ImageName;
            template.CloseByAnyClick = false;
            Singletone<PopUpController>.Instance.ShowPopUp(template, ClickCallback);
            // The price shown is looked up for the product id joined with the suffix from
            // GetOfferNameSpecificator, not for the bare product id.
            Singletone<PopUpController>.Instance.ButtonsList[1].SetUnlocalizedText(Singletone<ST_BillingManager>.Instance.GetProductPrice(CurrentOffer.ProductId + Singletone<PlayerData>.Instance.GetOfferNameSpecificator()));
            
            Debug.Log("OfferDiscount is " + Singletone<PlayerData>.Instance.GetOfferDiscountByID() + "%");
            // A discount of 0 shows the popup without the badge. If the badge prefab fails to
            // load, the popup stays up without it.
            if (Singletone<PlayerData>.Instance.GetOfferDiscountByID() != 0)
            {
                dof = ResourcesManager.LoadDiscountOfferPanel();
                if (dof == null)
                {
                    return;
                }
                dof.CreatePanel(CurrentOffer);
                dof.transform.SetParent(Singletone<PopUpController>.Instance.ButtonsList[1].transform);
                // The badge is scaled to 1.2, flattened to z 0 and anchored at the top-right
                // corner (xMax, yMax) of the price button's rect.
                dof.transform.localScale = Vector3.one * 1.2f;
                dof.transform.localPosition = new Vector3(dof.transform.localPosition.x, dof.transform.localPosition.y, 0);

                var rt = Singletone<PopUpController>.Instance.ButtonsList[1].GetComponent<RectTransform>();
                dof.GetComponent<RectTransform>().anchoredPosition = new Vector2(rt.rect.xMax, rt.rect.yMax);
            }
        }
    }

    public static void ClickCallback(int btnIndex)
    {
        if (dof != null)
        {
            Destroy(dof.gameObject);
            dof = null;
        }
        Singletone<PopUpController>.Instance.DismissPopUp();
        // Only index -1 buys, and any other index just closes the popup. CurrentOffer is read
        // here, so it must still be set from the last CheckForOffer.
        if (btnIndex == -1)
        {
            Singletone<ST_BillingManager>.Instance.Purchase(CurrentOffer.GetFullOfferProductNameWithDiscount());
        }
    }
}
