// Stand-in for the Android Native plugin's device services (licence, locale, permissions, notifications, popups, sharing, immersive mode, Google Play account): no device, so calls are accepted and answered locally.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum AN_LicenseRequestResult
{
	RESULT_LICENSED = 0,
	RESULT_NOT_LICENSED = 1,
	RESULT_RETRY = 2
}

public enum AN_ManifestPermission
{
	WRITE_EXTERNAL_STORAGE = 0,
	GET_ACCOUNTS = 1
}

/// <summary>
/// The licence server stand-in: every request is refused.
/// </summary>
public class AN_LicenseManager : SA_Singleton<AN_LicenseManager>
{
	public static event Action<AN_LicenseRequestResult> OnLicenseRequestResult = delegate { };

	public void StartLicenseRequest()
	{
		OnLicenseRequestResult(AN_LicenseRequestResult.RESULT_NOT_LICENSED);
	}
}

public class AN_Locale
{
	public readonly string CountryCode;

	public AN_Locale(string countryCode)
	{
		CountryCode = countryCode;
	}
}

public class AndroidNativeUtility : SA_Singleton<AndroidNativeUtility>
{
	public const string DeviceCountryCode = "US";

	public static event Action<AN_Locale> LocaleInfoLoaded = delegate { };

	/// <summary>
	/// The device's Android API level: 23, the first with permissions asked at run time.
	/// </summary>
	public static int SDKLevel
	{
		get { return 23; }
	}

	public void LoadLocaleInfo()
	{
		LocaleInfoLoaded(new AN_Locale(DeviceCountryCode));
	}
}

public class PermissionsManager : SA_Singleton<PermissionsManager>
{
	private static readonly List<AN_ManifestPermission> _Granted = new List<AN_ManifestPermission>();

	public static bool IsPermissionGranted(AN_ManifestPermission permission)
	{
		return _Granted.Contains(permission);
	}

	/// <summary>
	/// The user grants what is asked.
	/// </summary>
	public void RequestPermissions(AN_ManifestPermission[] permissions)
	{
		foreach (AN_ManifestPermission p in permissions)
		{
			if (!_Granted.Contains(p))
			{
				_Granted.Add(p);
			}
		}
	}
}

public class AndroidNotificationManager : SA_Singleton<AndroidNotificationManager>
{
	private int _LastId;

	public void CancelAllLocalNotifications()
	{
	}

	/// <returns>The notification's id.</returns>
	public int ScheduleLocalNotification(string title, string message, int seconds)
	{
		return ++_LastId;
	}
}

public class AndroidMessage
{
	public readonly string title;
	public readonly string message;

	private AndroidMessage(string title, string message)
	{
		this.title = title;
		this.message = message;
	}

	public static AndroidMessage Create(string title, string message)
	{
		Debug.Log("AndroidMessage: " + title + ": " + message);
		return new AndroidMessage(title, message);
	}
}

public static class AN_PoupsProxy
{
	public static void OpenAppRatePage(string url)
	{
	}
}

public static class AndroidSocialGate
{
	public static void StartShareIntent(string caption, string message, Texture2D texture, string packageNamePattern)
	{
	}
}

public class ImmersiveMode : SA_Singleton<ImmersiveMode>
{
	public void EnableImmersiveMode()
	{
	}
}

public class GooglePlayManager : SA_Singleton<GooglePlayManager>
{
	/// <summary>
	/// The signed-in account: the local player's.
	/// </summary>
	public string currentAccount
	{
		get { return UM_GameServiceManager.LocalPlayerId + "@localhost"; }
	}
}
