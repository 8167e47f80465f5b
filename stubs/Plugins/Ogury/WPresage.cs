// Stand-in for the Ogury Presage ad SDK: an ad that is asked for is found, shown to its end and closed at once.
public class WPresage
{
	public interface IADHandler
	{
		void OnAdNotFound();
		void OnAdFound();
		void OnAdClosed();
	}

	public static void Initialize()
	{
	}

	public static void AdToServe(string type, IADHandler handler)
	{
		handler.OnAdFound();
		handler.OnAdClosed();
	}
}
