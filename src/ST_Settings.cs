/*
 * Holds app bundle and version settings as a ScriptableObject with a lazily loaded static
 * Instance. The first access loads the asset named ST_SettingsResorce from Resources. If no such
 * asset exists, it creates and caches an in-memory instance that keeps the field defaults and is
 * not saved as an asset.
 */
using UnityEngine;


public class ST_Settings : ScriptableObject 
{
	
	const string ISNSettingsAssetName = "ST_SettingsResorce";
	const string ISNSettingsPath = "Resources/Settings";
	const string ISNSettingsAssetExtension = ".asset";
	
	private static ST_Settings instance = null;


    public string AndroidBundle = "com.selvatro.stickmantrials";
    public string AndroidBundleVersion = "2.2.0";
    public int APKVersionCode = 35;
    public int SplitVersionCode = 40;

    public string IOSBundle = "com.cyrevex.st";
    public string IOSVersion = "1.0";

	public static ST_Settings Instance 
	{
		get 
		{
			if (instance == null) 
			{
				instance = Resources.Load (ISNSettingsAssetName) as ST_Settings;
				if (instance == null) 
				{
					// If not found, autocreate the asset object.
					instance = ScriptableObject.CreateInstance<ST_Settings>();
				}
			}
			return instance;
		}
	}
	
	
	
	
	
	

}
