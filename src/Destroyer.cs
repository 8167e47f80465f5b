/*
 * Destroys its own game object three seconds after Start, through a delayed Kill call.
 */
using UnityEngine;

public class Destroyer : MonoBehaviour
{

	void Start ()
	{
	
		Invoke("Kill",3f);

	}

	void Kill()
	{
		Destroy(gameObject);
	}

}
