/*
 * Per-track physics options that hand themselves to the GamePlayController singleton in Awake, so
 * the controller receives them when the track's objects wake.
 */
using UnityEngine;

public class ST_TrackSettings : MonoBehaviour 
{
	public bool UseTube;
	public PhysicMaterial TumeMaterial;
	public float TubeMass = 10;
	void Awake()
	{
		Singletone<GamePlayController>.Instance.SetSettings(this);
	}
	
}//end of class
