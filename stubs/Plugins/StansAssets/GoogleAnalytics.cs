// Stand-in for the Google Analytics plugin (client and settings): nothing is sent; the client id is the device's id.
using UnityEngine;

public static class GoogleAnalytics
{
	private static readonly GoogleAnalyticsClient _Client = new GoogleAnalyticsClient();

	public static GoogleAnalyticsClient Client
	{
		get { return _Client; }
	}
}

public class GoogleAnalyticsClient
{
	public string ClientID
	{
		get { return SystemInfo.deviceUniqueIdentifier; }
	}
}

public class GoogleAnalyticsSettings
{
	private static GoogleAnalyticsSettings _Instance;

	/// <summary>
	/// The version shown by the game's version label: the Android bundle version of ST_Settings.
	/// </summary>
	public string AppVersion = "2.2.0";
	public bool IsTestingModeEnabled = false;
	public bool UseHTTPS = false;

	public static GoogleAnalyticsSettings Instance
	{
		get
		{
			if (_Instance == null)
			{
				_Instance = new GoogleAnalyticsSettings();
			}
			return _Instance;
		}
	}
}
