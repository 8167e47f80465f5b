/*
 * At start, gives every collider under this object one shared physics material with no friction
 * and some bounce, and adds a BikeColliderPart to each.
 */
using UnityEngine;

public class BikeCollidersManager : MonoBehaviour
{
	private void Start()
	{
		PhysicMaterial physicMaterial = new PhysicMaterial("Bike Colliders Material");
		// Minimum combine uses the smaller friction, so the zero set here wins over any surface.
		// Maximum combine uses the larger of 0.5 and the surface's bounciness.
		physicMaterial.frictionCombine = PhysicMaterialCombine.Minimum;
		physicMaterial.dynamicFriction = 0f;
		physicMaterial.staticFriction = 0f;
		physicMaterial.staticFriction2 = 0f;
		physicMaterial.bounceCombine = PhysicMaterialCombine.Maximum;
		physicMaterial.bounciness = 0.5f;

		Collider[] colliders = base.gameObject.GetComponentsInChildren<Collider>();
		foreach (Collider collider in colliders)
		{
			collider.material = physicMaterial;
			collider.gameObject.AddComponent<BikeColliderPart>();
		}
	}
}
