/*
 * A component whose Start and Update have empty bodies, so it has no behaviour.
 */
using UnityEngine;

public class FPSCampPointer : MonoBehaviour
{
	void Start ()
	{
		
	}

	void Update ()
	{
		
	}
}
