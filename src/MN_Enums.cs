/// <summary>
/// Cross-platform native value sets for dialog results and for the connections, peers, players and
/// rooms of local multiplayer.
/// </summary>
public enum MNDialogResult {
	YES = 0,
	NO = 1,
	RATED = 2,
	REMIND = 3,
	DECLINED = 4,
	/// <summary>
	/// CLOSED is a sixth result that IOSDialogResult and WP8DialogResult do not have.
	/// </summary>
	CLOSED = 5
}

public enum BRALEFEN_ConnectionType {
	Bluetooth = 0,
	WiFi = 1
}

public enum BRALEFEN_DataType {
	Reliable = 0,
	Unreliable = 1
}

public enum BRALEFEN_PeerType {
	NotDefined = 0,
	Client = 1,
	Server = 2
}

public enum BRALEFEN_PlayerState {
	Connecting = 0,
	Connected = 1,
	Disconnected = 2
}

public enum BRALEFEN_RoomState {
	EMPTY = 0,
	CREATED = 1,
	CONNECTED = 2,
	GAME_STARTED = 3,
	CLOSED = 4,
	SEARCH = 5
}
