/// <summary>
/// Game-wide value sets: garage screens, languages, difficulty, lottery rewards, multiplayer
/// sources and tabs, popups, store currencies, items and rewards, scenes, screen positions, tracks,
/// tricks, tutorials, physics modes and request status. Most start at 0 and count up, so an unset
/// field of each type reads its first member; the comments below mark the exceptions and the limits
/// of this.
/// </summary>
public enum GarageStates {
	SofaScreen = 0,
	ChooseBikeScreen = 1,
	StickmanCustomizationScreen = 2,
	BikeUpgradesScreen = 3,
	DailyChallengeScreen = 4,
	// The sofa is the garage's welcome screen, where the player picks where to go next.
	Welcome = SofaScreen,
	SelectLoc = SofaScreen
}

public enum IngredientUnit {
	Spoon = 0,
	Cup = 1,
	Bowl = 2,
	Piece = 3
}

public enum LangCode {
	EN = 0,
	RU = 1,
	DE = 2,
	FR = 3,
	SP = 4,
	IT = 5
}

public enum LevelDifficulty {
	Easy = 0,
	Medium = 1,
	Hard = 2
}

public enum LotteryRewardType {
	Coins = 0,
	Helmets = 1,
	Customization = 2,
	Bike = 3
}

public enum MultiplayerMatchSource {
	/// <summary>
	/// none is 0, so an unset match source reads none.
	/// </summary>
	none = 0,
	random = 1,
	friend = 2,
	invite = 3,
	rematch = 4,
	activematch = 5,
	fake = 6
}

public enum MultiplayerSections {
	NewGame = 0,
	Duels = 1,
	Friends = 2,
	Stats = 3,
	PotPanel = 4,
	InvitePanel = 5
}

public enum MultiplayerTutorialState {
	NotStarted = 0,
	InProgress = 1,
	Ended = 2
}

public enum PopUp {
	/// <summary>
	/// Popups are numbered 0 to 24 with no gaps, so any int in that range casts to a named member.
	/// </summary>
	helm_empty = 0,
	purchase_well = 1,
	purchase_badly = 2,
	rate_us = 3,
	helm_info = 4,
	reward_popup = 5,
	bonus_helmet = 6,
	next_block_unlocked = 7,
	upgrade_bike = 8,
	no_efforts_left = 9,
	buy_helm_after_10_deaths = 10,
	unlocked_new_stuff = 11,
	unlocked_new_stuff_block = 12,
	discount_offer = 13,
	server_version_warning = 14,
	everyplay_warning = 15,
	mopedka_fb = 16,
	daily_closed = 17,
	multiplayer_none_eff = 18,
	multiplayer_give_up = 19,
	multiplayer_closed = 20,
	multiplayer_bad_connection = 21,
	please_login_ios = 22,
	please_login_android = 23,
	ShopBikePopUp = 24
}

public enum PopupButtonColor {
	green = 0,
	pink = 1,
	orange = 2,
	blue = 3,
	grey = 4
}

public enum ST_CurrencyType {
	Money = 0,
	Coins = 1,
	// Other names of the real-money currency, as the product sheet may spell it.
	IAP = Money,
	Real = Money
}

public enum ST_InGameTransactionType {
	StoreProduct = 0,
	Bike = 1,
	Block = 2,
	BikeUpgrade = 3,
	DailyChlanageRefill = 4,
	Customization = 5,
	Coins = 6
}

public enum ST_Item {
	Helmet = 0,
	/// <summary>
	/// The numbering skips 1, so a zero-based index cast to ST_Item can give an unnamed value.
	/// </summary>
	Boosters = 2,
	Speacials = 3,
	Coin = 4,
	Discounts = 5
}

public enum ST_MoneyRewardType {
	Cheat = 0,
	Race = 1,
	Purchase = 2,
	DailyBonus = 3,
	DailyChallenge = 4,
	TutorialReward = 5,
	AdvertisingReward = 6,
	Lottery = 7,
	Multiplayer = 8
}

public enum Scene {
	Garage = 0,
	TrackBlocks = 1,
	Map = 2,
	Multiplayer = 3,
	TestDrive = 4,
	Tutorial1 = 5,
	Track3 = 6,
	Track1 = 7
}

public enum ScreenPosition {
	UpperLeft = 0,
	UpperMiddle = 1,
	UpperRight = 2,
	Left = 3,
	Middle = 4,
	Right = 5,
	LowerLeft = 6,
	LowerMiddle = 7,
	LowerRight = 8
}

public enum StoreSections {
	helmets = 0,
	specials = 1,
	boosters = 2,
	coins = 3
}

public enum SuspensionType {
	FORWARD = 0,
	BACK = 1
}

public enum TVProgramme {
	football = 0,
	lottery = 1
}

public enum TextureType {
	UNKNOWN = 0,
	PNG = 1,
	JPG = 2
}

public enum TrackState {
	/// <summary>
	/// Closed is -1 and Played is 0, so the numbers rank Closed &lt; Played &lt; Bronze &lt; Silver
	/// &lt; Gold, and an unset track reads Played, not Closed.
	/// </summary>
	Closed = -1,
	Played = 0,
	Bronze = 1,
	Silver = 2,
	Gold = 3
}

public enum Tricks {
	/// <summary>
	/// none is 0, so an unset trick reads none.
	/// </summary>
	none = 0,
	wheelie = 1,
	nosewheelie = 2,
	backflip = 3,
	frontflip = 4
}

public enum TricksNotificationColor {
	Default = 0,
	Red = 1,
	Green = 2,
	Yellow = 3,
	Pink = 4,
	Blue = 5
}

public enum TutorialType {
	TutorialMove = 0,
	TutorialTilt = 1,
	TutorialClimb = 2,
	TutorialBackFlip = 3,
	TutorialFrontFlip = 4,
	TutorialBackWheelie = 5,
	TutorialFrontWheelie = 6,
	// The first stage: moving with the gas button.
	TutorialFirst = TutorialMove,
	TutorialGas = TutorialMove
}

public enum UserLocation {
	Sng = 0,
	Other = 1
}

public enum V2DEngineMode {
	FIXED_TORQUE = 0,
	ADVANCED = 1,
	// Easy mode: the torque is the throttle times a fixed torque.
	EASY = FIXED_TORQUE
}

public enum VibroTypes {
	barrels = 0,
	bigExplosion = 1
}

public enum WS_RequestStatus {
	Completed = 0,
	Failed = 1,
	Timeout = 2
}

public enum WheelType {
	/// <summary>
	/// WheelType has the same numbers as SuspensionType, but the two are separate types, so using
	/// one where the other is expected needs an explicit cast.
	/// </summary>
	FORWARD = 0,
	BACK = 1
}
