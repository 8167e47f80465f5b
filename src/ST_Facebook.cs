/*
 * Wraps the SPFacebook plugin to start the SDK, log in or out, and react to a logged-in user. A
 * login asked for before the SDK is ready is remembered in StartLoginAfterInit and carried out
 * when initialization completes. On login it unlocks bikes whose purchase alternative is fb_login.
 * It then requests friend data, and success triggers a WS_FriendsInfo request.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ST_Facebook : NonMonoSingleton<ST_Facebook>
{
    /// <summary>
    /// Static, so initialization starts at most once even if several instances exist.
    /// </summary>
    static bool IsInitStarted = false;
    static bool StartLoginAfterInit = false;
    public static event Action ActionInitComplete = delegate { };

    public ST_Facebook()
    {
        SPFacebook.instance.OnInitCompleteAction += OnInitCompleteAction;
        SPFacebook.instance.OnAuthCompleteAction += OnAuthCompleteAction;
    }

    public void Init()
    {
        if (!IsInitStarted)
        {
            SPFacebook.instance.Init();
            IsInitStarted = true;
        }
    }

    public void LogIn()
    {
        if (SPFacebook.instance.IsInited)
        {
            SPFacebook.instance.Login();
        }
        else
        {
            StartLoginAfterInit = true;
            Init();
        }
    }

    public void LogOut()
    {
        if (SPFacebook.instance.IsLoggedIn)
        {
            SPFacebook.instance.Logout();
        }
    }

    public bool IsLoggedIn
    {
        get { return SPFacebook.instance.IsLoggedIn; }
    }

    public static string UserId 
    {
        get { return SPFacebook.instance.UserId; }
    }

    void OnUserLoggedIn()
    {
        // The analytics event is sent only on the first login ever, guarded by a flag kept in
        // PlayerData.
        if (!PlayerData.Instance.FacebookWasLogined)
        {
            PlayerData.Instance.FacebookWasLogined = true;
            Dictionary<string, object> evntData = new Dictionary<string, object>();
            evntData.Add("Login", 1);

            ST_AnalyticManager.SendEvent(EventName.FbLogin, evntData);

        }

        //Set Unlock Bike
        foreach (BikeTemplate bike in BikesConfig.Instance.BikesList)
        {
            if (bike.PurchaseAlternative == BikePurchaseAlternative.fb_login)           
                UnlockController.Instance.ProcessUnlockBike(bike);
        }


        SPFacebook.Instance.OnFriendsDataRequestCompleteAction += HandleOnFriendsDataRequestCompleteAction;

        // On success the handler below sends WS_FriendsInfo.
        SPFacebook.Instance.LoadFrientdsInfo(25);
    }

    void HandleOnFriendsDataRequestCompleteAction(FBResult res)
    {
        if (res.Error == null)
        {

            WS_FriendsInfo ws = new WS_FriendsInfo(2);
            ws.Send();

        }
    }



    void OnInitCompleteAction() 
    {
        if (IsLoggedIn)
        {
            OnUserLoggedIn();
        }
        else if (StartLoginAfterInit)
        {
            SPFacebook.instance.Login();
        }

        // Raised after every init completion, whether or not a login followed.
        ActionInitComplete();
    }

    void OnAuthCompleteAction(FBResult res)
    {
        if (IsLoggedIn)
        {
            OnUserLoggedIn();
        }
    }
}
