/*
 * Moves its own object to the given world position on ZoomTo.
 */
using UnityEngine;

public class TutorOverlayController : MonoBehaviour 
{
	void Start () 
	{
		
	}
	
	void Update ()
	{
		
	}

	public void ZoomTo(Vector3 target)
	{
		gameObject.transform.position = target;
	}
}
