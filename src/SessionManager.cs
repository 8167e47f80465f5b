/*
 * The player's sessions with the game. Each start of the game is a new session: the session
 * counter in PlayerData goes up and the count of races in this session starts again from zero.
 * The server's session id arrives with the Login reply; until then ST_WebServer holds back the
 * packages that need it.
 */
public static class SessionManager
{
	private static int _SessionId;
	private static bool _HasSessionId = false;
	private static int _RideNumber = 0;

	public static void SetSessionId(int sessionId)
	{
		_SessionId = sessionId;
		_HasSessionId = true;
	}

	public static void IncrementSessionsNumber()
	{
		Singletone<PlayerData>.Instance.SessionCounter++;
		Singletone<PlayerData>.Instance.CurrentSessionRaces = 0;
		_RideNumber = 0;
	}

	/// <summary>
	/// Counts the races finished in this run of the game.
	/// </summary>
	public static void IncrementRideNumber()
	{
		_RideNumber++;
	}

	public static int SessionId
	{
		get
		{
			return _SessionId;
		}
	}

	public static bool HasSessionId
	{
		get
		{
			return _HasSessionId;
		}
	}

	public static int RideNumber
	{
		get
		{
			return _RideNumber;
		}
	}
}
