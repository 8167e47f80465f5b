/*
 * One shared instance of a plain class, made with its own constructor the first time Instance is
 * read (the config classes load their sheets there).
 */
public class NonMonoSingleton<T> where T : class, new()
{
	private static T _instance;

	public static T Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new T();
			}
			return _instance;
		}
	}
}
