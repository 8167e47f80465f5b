/*
 * Shows one rate-us panel from RateUsList unless the player has already rated, and reports the
 * answer to analytics. Rate marks the player as rated and opens the store rating pages; closing
 * only reports and hides. SendRateEvent reads which panel is open, so it must run before
 * HideRateUsPanel clears CurrentRateUs.
 */
using System.Collections.Generic;
using UnityEngine;

public class RateUsController : SingletonePrefab<RateUsController>
{

    public List<GameObject> RateUsList = new List<GameObject>();

    private GameObject CurrentRateUs;


    public void ShowRateUsPanel(int RateUsIndex)
    {
        if (Singletone<PlayerData>.Instance.IsAlreadyRated) return;
        // The list positions match the RateUsPanel constants, which SendRateEvent maps back to an
        // event type.
        CurrentRateUs = RateUsList[RateUsIndex];
        CurrentRateUs.SetActive(true);
    }

    public void HideRateUsPanel()
    {
        if (CurrentRateUs == null) return;
        CurrentRateUs.SetActive(false);
        CurrentRateUs = null;
    }

    public void Rate()
    {
        Singletone<PlayerData>.Instance.IsAlreadyRated = true;
        SendRateEvent("Rated");
        HideRateUsPanel();
        AN_PoupsProxy.OpenAppRatePage("market://details?id=YOUR_APP_PACKAGE_NAME");
        IOSNativeUtility.RedirectToAppStoreRatingPage();
    }

    public void ButtonCloseClicked()
    {
        SendRateEvent("Closed");
        HideRateUsPanel();
    }

    private void SendRateEvent(string answer)
    {
        // With no panel open, IndexOf returns -1, no case matches, and Type is sent as an empty
        // string.
        int rateUsIndex = RateUsList.IndexOf(CurrentRateUs);
        string type = string.Empty;
        switch (rateUsIndex)
        {
            // Each matched panel sends an extra event labeled "Rated" before the RateUs event,
            // whatever the answer.
            case RateUsPanel.onNumberTrack:
                ST_AnalyticManager.SendEvent("Rated", "Track", "10");
                type = "Track 10";
                break;
            case RateUsPanel.onBlock:
                ST_AnalyticManager.SendEvent("Rated", "Track", NonMonoSingleton<TracksConfig>.Instance.CurrentTrack.TrackNumber.ToString());
                type = "Track " + NonMonoSingleton<TracksConfig>.Instance.CurrentTrack.TrackNumber;
                break;
            case RateUsPanel.onBuy:
                ST_AnalyticManager.SendEvent("Rated", "Bike", Singletone<PlayerData>.Instance.CurrentBikeId);
                type = "Bike";
                break;
        }

        var properties = new Dictionary<string, object>();
        properties.Add("Type", type);
        properties.Add("Answer", answer);
        ST_AnalyticManager.SendEvent(EventName.RateUs, properties);
    }
}
