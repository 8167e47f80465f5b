/*
 * Reloads the current scene once the bike's x position passes restartCoord, then removes this
 * component.
 */
using UnityEngine;

public class RestartController : MonoBehaviour {

	public float restartCoord = 100.0f;
	// Use this for initialization
	void Start () 
	{

	}
	
	public void FixedUpdate () 
	{
		if(GamePlayController.Instance.Bike.transform.position.x > restartCoord)
		{
			Application.LoadLevel(Application.loadedLevelName);
			Destroy(this);
		}
			
	}
}
