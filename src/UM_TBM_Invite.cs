/*
 * Wraps an invite from either a GP_Invite or a GK_TBM_Match as one read-only id, creation time and
 * inviter.
 */
using UnityEngine;
using System;

public class UM_TBM_Invite {

	private string _Id;
	private DateTime _CreationTimestamp;
	private UM_TBM_Participant _Inviter;


	public UM_TBM_Invite(GP_Invite invite) {
		_Id = invite.Id;
		// The GP timestamp is a Unix value in milliseconds, converted to local time. The GK match
		// already supplies a DateTime.
		_CreationTimestamp = UnixTimeStampToDateTime(invite.CreationTimestamp);
		_Inviter = new UM_TBM_Participant(invite.Participant);
	}

	public UM_TBM_Invite(GK_TBM_Match match) {
		_Id = match.Id;
		_CreationTimestamp = match.CreationTimestamp;
		// Takes the match's first participant as the inviter.
		_Inviter = new UM_TBM_Participant(match.Participants[0]);
	}


	public string Id {
		get  { return _Id; }
	}

	public DateTime CreationTimestamp {
		get  { return _CreationTimestamp; }
	}

	public UM_TBM_Participant Inviter {
		get  { return _Inviter; }
	}

	public static DateTime UnixTimeStampToDateTime(long unixTimeStamp) {
		
		DateTime dtDateTime = new DateTime(1970,1,1,0,0,0,0,System.DateTimeKind.Utc);
		// Adds the value as milliseconds, not seconds, then converts from UTC to local time. For
		// example, 1500 gives 1.5 seconds after the epoch, shifted to the local zone.
		dtDateTime = dtDateTime.AddMilliseconds(unixTimeStamp).ToLocalTime();
		return dtDateTime;
	}
}
