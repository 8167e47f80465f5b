/*
 * Returns true only the first time a version key is seen, and only for players who had already
 * finished the tutorial; every call records the key.
 */
using UnityEngine;

public class UpdateController{
	public const string v130 = @"v1.3";
	
	public static bool IsVersionUpdatedTo (string versionCode)
	{
		if (Singletone<PlayerData>.Instance.HasKey(versionCode))
		{
			return false;
		}
		
		Singletone<PlayerData>.Instance.SetKey(versionCode);
		
		if (Singletone<PlayerData>.Instance.TutorialEnded) return true;
		return false;
	}
}
