/*
 * Hides the video icon, then loads the game UI prefab and parks it far off at 10000 on every axis.
 */
using UnityEngine;

public class GameUILoader : MonoBehaviour 
{
	void Awake () 
	{
		Debug.Log("+++ GameUILoader");
		Adunion4Unity.Instance.HiddenVideoIcon();
        ResourcesManager.LoadObjectPrefab(GameConfig.GAME_UI).transform.position = new Vector3(10000, 10000, 10000);
	}
}
