using UnityEngine;

/// <summary>
/// Lets other code swap the physics material on the tube's sphere collider.
/// </summary>
public class TrackTube : MonoBehaviour
{
	public SphereCollider TubeCollider;

	public void SetMaterial(PhysicMaterial mat)
	{
		this.TubeCollider.material = mat;
	}
}
