/*
 * Shows the offer's discount percentage and counts down to the template's TargetTime, refreshing
 * the timer every physics step. CreatePanel has to run before the first FixedUpdate, because the
 * template stays null until then.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class DiscountOfferPanel : MonoBehaviour
{
    public Text OfferSizeText;
    public Text OfferTimerText;

    DiscountOfferTemplate DiscountTpl;

    public void CreatePanel(DiscountOfferTemplate discountOfferTpl)
    {
        DiscountTpl = discountOfferTpl;
        OfferSizeText.text = "-" + Singletone<PlayerData>.Instance.GetOfferDiscountByID().ToString() + "%";
    }

    void FixedUpdate()
    {
        TimeSpan oferTime = DiscountTpl.TargetTime - DateTime.Now;
        if (oferTime < TimeSpan.Zero)
            oferTime = TimeSpan.Zero;
        SetTimerText(oferTime);
    }

    void SetTimerText(TimeSpan time)
    {
        // Hours come from TotalHours, so time past a day keeps adding hours; for example, 1 day, 2
        // h, 5 m and 9 s shows as "26:05:09".
        string resText = string.Format("{0:00}:{1:00}:{2:00}", (int)time.TotalHours, time.Minutes, time.Seconds);
        OfferTimerText.text = resText;
    }
}
