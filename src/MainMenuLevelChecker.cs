using UnityEngine;

/// <summary>
/// Logs when its object wakes, then calls CheckForUpdate130, whose body is empty.
/// </summary>
public class MainMenuLevelChecker : MonoBehaviour 
{
	void Awake()
	{
		Debug.Log("MainMenuLevelChecker");
		CheckForUpdate130();
	}	
	
	void CheckForUpdate130()
	{
	}
}
