/*
 * Looks up the "Track" layer index at start, replacing the default of 9, and compares each
 * collision's layer against it.
 */
using UnityEngine;

public class CollisionForVibro : MonoBehaviour
{
	public CollisionForVibro()
	{
	}

	private int index = 9;


	private void Start()
	{
		this.index = LayerMask.NameToLayer("Track");
	}

	private void OnCollisionEnter(Collision collision)
	{
		if (collision.gameObject.layer != this.index)
		{
		}
	}
}
