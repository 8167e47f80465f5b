/*
 * At start, creates a physics material with very low friction and full bounciness.
 */
using UnityEngine;

public class BikeCollider : MonoBehaviour
{
	private void Start()
	{
		PhysicMaterial physicMaterial = new PhysicMaterial("Bike Collider");
		physicMaterial.frictionCombine = PhysicMaterialCombine.Minimum;
		physicMaterial.dynamicFriction = 0.01f;
		physicMaterial.bounceCombine = PhysicMaterialCombine.Maximum;
		physicMaterial.bounciness = 1f;
	}
}
