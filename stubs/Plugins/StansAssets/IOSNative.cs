// Stand-in for the iOS Native plugin and GameKit (locale, rating page, ReplayKit, Game Center, GK_TBM_Controller): no device, so calls are accepted and answered locally; friend requests are kept in a list.
using System;
using System.Collections.Generic;

public class ISN_Result
{
	public readonly bool IsSucceeded;

	public ISN_Result(bool isSucceeded)
	{
		IsSucceeded = isSucceeded;
	}
}

public class ISN_Error
{
	public readonly string Message;

	public ISN_Error(string message)
	{
		Message = message;
	}
}

public class ISN_Locale
{
	public readonly string CountryCode;

	public ISN_Locale(string countryCode)
	{
		CountryCode = countryCode;
	}
}

public class IOSNativeUtility : SA_Singleton<IOSNativeUtility>
{
	public static event Action<ISN_Locale> OnLocaleLoaded = delegate { };

	public static void RedirectToAppStoreRatingPage()
	{
	}

	public void GetLocale()
	{
		OnLocaleLoaded(new ISN_Locale(AndroidNativeUtility.DeviceCountryCode));
	}
}

/// <summary>
/// Screen recording: starting and stopping are reported at once; nothing is recorded or shared.
/// </summary>
public class ISN_ReplayKit : SA_Singleton<ISN_ReplayKit>
{
	public static event Action<ISN_Result> ActionRecordStarted = delegate { };
	public static event Action<ISN_Result> ActionRecordStoped = delegate { };
	public static event Action<ISN_Error> ActionRecordInterrupted = delegate { };

	public void StartRecording(bool withMicrophone)
	{
		ActionRecordStarted(new ISN_Result(true));
	}

	public void StopRecording()
	{
		ActionRecordStoped(new ISN_Result(true));
	}

	public void ShowVideoShareDialog()
	{
	}
}

public class IOSPurchaseInfo
{
	public string Receipt = string.Empty;
}

public static class GameCenterManager
{
	public static void LoadLeaderboardInfo(string leaderboardId)
	{
	}
}

public class GK_FriendRequest
{
	/// <summary>
	/// The friend requests sent, in order.
	/// </summary>
	public static readonly List<GK_FriendRequest> Sent = new List<GK_FriendRequest>();

	public void Send()
	{
		Sent.Add(this);
	}
}

public class GK_TBM_Participant
{
	public readonly string PlayerId;
	public readonly string DisplayName;

	public GK_TBM_Participant(string playerId, string displayName)
	{
		PlayerId = playerId;
		DisplayName = displayName;
	}
}

public class GK_TBM_Match
{
	public readonly string Id;
	public readonly DateTime CreationTimestamp;
	public readonly List<GK_TBM_Participant> Participants = new List<GK_TBM_Participant>();

	public GK_TBM_Match(string id, params GK_TBM_Participant[] participants)
	{
		Id = id;
		CreationTimestamp = DateTime.Now;
		Participants.AddRange(participants);
	}
}

public class GK_TBM_Controller : TBM_LocalMatchmaker
{
}
