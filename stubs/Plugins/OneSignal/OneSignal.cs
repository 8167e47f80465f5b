// Stand-in for the OneSignal push SDK: only the log-level enum and notification delegate that the project's OneSignalPlatform interface names.
public class OneSignal
{
	public enum LOG_LEVEL
	{
		NONE,
		ERROR,
		WARN,
		INFO,
		DEBUG
	}

	public delegate void NotificationReceived(string message);
}
