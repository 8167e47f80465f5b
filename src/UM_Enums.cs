/// <summary>
/// Value sets for the unified mobile layer: ad load state and providers, gender, leaderboards,
/// connection state, ad engines, turn-based matches and time spans.
/// </summary>
public enum M_AdLoadState {
	Undefined = 0,
	Loaded = 1,
	Failed = 2,
	InProgress = 3
}

public enum M_InterstitialProvider {
	None = 0,
	AdMob = 1,
	iAd = 2,
	Chartboost = 3
}

public enum M_VideoProvider {
	None = 0,
	UnityAds = 1,
	Vungle = 2,
	AdColony = 3,
	Chartboost = 4
}

public enum UA_Gender {
	Male = 0,
	Female = 1
}

public enum UM_CollectionType {
	/// <summary>
	/// The numbering matches GK_CollectionType, with FRIENDS as 0, and not GPCollectionType, so a
	/// direct cast carries the right meaning only to and from the Game Center type.
	/// </summary>
	GLOBAL = 1,
	FRIENDS = 0
}

public enum UM_ConnectionState {
	UNDEFINED = 0,
	CONNECTING = 1,
	CONNECTED = 2,
	DISCONNECTED = 3
}

public enum UM_IOSAdEngineOprions {
	iAdAppNetwork = 0,
	GoogleMobileAd = 1
}

public enum UM_TBM_MatchStatus {
	Unknown = 0,
	Active = 1,
	Ended = 2,
	Matching = 3
}

public enum UM_TBM_Outcome {
	None = 0,
	Won = 1,
	Lost = 2,
	Tied = 3,
	Disconnected = 4
}

public enum UM_TBM_ParticipantStatus {
	Unknown = 0,
	Invited = 1,
	Declined = 2,
	/// <summary>
	/// No member has the value 3, so casting GK_TurnBasedParticipantStatus.Matching (3) to this
	/// type yields an unnamed value.
	/// </summary>
	Active = 4,
	Done = 5
}

public enum UM_TimeSpan {
	ALL_TIME = 2,
	WEEK = 1,
	TODAY = 0
}

public enum UM_WP8AdEngineOprions {
	GoogleMobileAd = 0
}
