/*
 * Keeps the screen awake at startup, asks for missing Android permissions, then sends a config
 * request and waits for its "GetConfig" package before loading the game. LoadGame sets up ads,
 * analytics and immersive mode, counts the session, and opens either the garage or the first
 * tutorial scene.
 */
using System;
using UnityEngine;

public class LandingSceneController : MonoBehaviour
{
    void Start()
    {
        Adunion4Unity.Instance.CloseBanner();
        
        Debug.Log("+++ LandingSceneController");
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        Application.backgroundLoadingPriority = ThreadPriority.High;

        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            GoogleAnalyticsSettings.Instance.UseHTTPS = true;
        }

        // API level 23 is where Android grants dangerous permissions at runtime, so only then are
        // the ungranted ones gathered into one request; an empty list sends nothing.
        if (AndroidNativeUtility.SDKLevel >= 23)
        {
            var permissions = new System.Collections.Generic.List<AN_ManifestPermission>();

            if (!PermissionsManager.IsPermissionGranted(AN_ManifestPermission.WRITE_EXTERNAL_STORAGE))
            {
                permissions.Add(AN_ManifestPermission.WRITE_EXTERNAL_STORAGE);
            }
            // Additional permissions can requested here
            if (!PermissionsManager.IsPermissionGranted(AN_ManifestPermission.GET_ACCOUNTS))
            {
                permissions.Add(AN_ManifestPermission.GET_ACCOUNTS);
            }

            if (permissions.Count > 0)
            {
                PermissionsManager.instance.RequestPermissions(permissions.ToArray());
            }
        }

        // Subscribing before sending means a reply raised during Send still reaches the handler.
        ST_WebServerManager.PackageReceived += HandlePackageReceived;
        var wsConfig = new WS_GetConfig();
        wsConfig.Send();
    }

    private void HandlePackageReceived(string packId)
    {
        if (packId.Equals("GetConfig"))
        {
            // Unsubscribing from the static event first stops a later "GetConfig" package from
            // loading the game twice; other package ids are ignored.
            ST_WebServerManager.PackageReceived -= HandlePackageReceived;
            LoadGame();
        }
    }

    private void LicenseTest()
    {
        AN_LicenseManager.OnLicenseRequestResult += LicenseRequestResult;
        AN_LicenseManager.instance.StartLicenseRequest();
    }

    void LicenseRequestResult(AN_LicenseRequestResult result)
    {
        Debug.Log(result.ToString());
        switch (result)
        {
            // A retry result loads the game like a licensed one; any other result only sends an
            // analytics event and the game does not load.
            case AN_LicenseRequestResult.RESULT_LICENSED:
            case AN_LicenseRequestResult.RESULT_RETRY:
                LoadGame();
                break;
            default:
                ST_AnalyticManager.SendEvent("LicenseManager", result.ToString());
                break;
        }
    }
    
    private void LoadGame()
    {
        ST_AdMediationController.Instance.Initialize();
        ST_OguryController.instance.Initialize();
        ST_AnalyticManager.Instance.Init();
        ImmersiveMode.Instance.EnableImmersiveMode();
        SessionManager.IncrementSessionsNumber();
        // Players who have not finished the tutorial have pending local notifications cancelled
        // and one localized notification scheduled before the first tutorial scene loads.
        if (PlayerData.Instance.TutorialEnded)
        {
            LevelLoader.instance.LoadLevel(Scene.Garage);
        }
        else
        {
            AndroidNotificationManager.instance.CancelAllLocalNotifications();
            AndroidNotificationManager.instance.ScheduleLocalNotification(LocalizationController.instance.GetLocalizedString("notification_title"), LocalizationController.instance.GetLocalizedString("notification_message_first_session"), 86400);
            LevelLoader.instance.LoadLevel(Scene.Tutorial1);
        }
    }
}
