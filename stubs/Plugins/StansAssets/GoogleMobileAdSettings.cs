// Stand-in for the Google Mobile Ad plugin's settings: the ad unit ids the game sets.
public class GoogleMobileAdSettings
{
	private static GoogleMobileAdSettings _Instance;

	public string Android_BannersUnitId = string.Empty;
	public string Android_InterstisialsUnitId = string.Empty;
	public string IOS_BannersUnitId = string.Empty;
	public string IOS_InterstisialsUnitId = string.Empty;

	public static GoogleMobileAdSettings Instance
	{
		get
		{
			if (_Instance == null)
			{
				_Instance = new GoogleMobileAdSettings();
			}
			return _Instance;
		}
	}
}
