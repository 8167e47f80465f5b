/*
 * Puts the rider's legs on the "Rider_Legs" layer at start. ActivateCollision moves them to the
 * "Rider" layer.
 */
using UnityEngine;

public class LegsCharacterCollider : MonoBehaviour
{
	private void Start()
	{
		base.gameObject.layer = LayerMask.NameToLayer("Rider_Legs");
	}

	public void ActivateCollision()
	{
		base.gameObject.layer = LayerMask.NameToLayer("Rider");
	}
}
