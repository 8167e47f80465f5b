/// <summary>
/// Names of the analytics events; the name itself is what ST_AnalyticManager sends.
/// </summary>
public enum EventName {
	AdView = 0,
	DailyBonus = 1,
	DailyChalangeCrash = 2,
	DailyChalangeRestore = 3,
	DailyChalangeStart = 4,
	FbLogin = 5,
	Lottery = 6,
	MoneyState = 7,
	MultiplayerInvite = 8,
	MultiplayerOpen = 9,
	MultiplayerStart = 10,
	Purchase = 11,
	RateUs = 12,
	ScreenOpen = 13,
	StoreOpen = 14,
	TrackCrash = 15,
	TrackEnd = 16,
	TrackRestart = 17,
	TrackStart = 18,
	TutorialFinish = 19,
	TutorialStart = 20
}
