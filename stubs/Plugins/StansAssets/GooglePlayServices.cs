// Stand-in for the Android Native plugin's Google Play services (app invites, turn-based invitations, GP_TBM_Controller): app invites are kept in a list and go nowhere; matches are local.
using System;
using System.Collections.Generic;

public class GP_AppInviteBuilder
{
	public readonly string Title;
	public string Message = string.Empty;
	public string DeepLink = string.Empty;
	public string CallToActionText = string.Empty;

	public GP_AppInviteBuilder(string title)
	{
		Title = title;
	}

	public void SetMessage(string message)
	{
		Message = message;
	}

	public void SetDeepLink(string deepLink)
	{
		DeepLink = deepLink;
	}

	public void SetCallToActionText(string text)
	{
		CallToActionText = text;
	}
}

public class GP_AppInvitesController : SA_Singleton<GP_AppInvitesController>
{
	/// <summary>
	/// The invites started, in order.
	/// </summary>
	public readonly List<GP_AppInviteBuilder> Invitations = new List<GP_AppInviteBuilder>();

	public void StartInvitationDialog(GP_AppInviteBuilder builder)
	{
		Invitations.Add(builder);
	}
}

public class GP_Participant
{
	public readonly string PlayerId;
	public readonly string DisplayName;

	public GP_Participant(string playerId, string displayName)
	{
		PlayerId = playerId;
		DisplayName = displayName;
	}
}

public class GP_Invite
{
	public readonly string Id;
	/// <summary>
	/// Milliseconds since 1970 (UTC).
	/// </summary>
	public readonly long CreationTimestamp;
	public readonly GP_Participant Participant;

	public GP_Invite(string id, GP_Participant inviter)
	{
		Id = id;
		Participant = inviter;
		CreationTimestamp = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
	}
}

public class GP_TBM_Controller : TBM_LocalMatchmaker
{
}
