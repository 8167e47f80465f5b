/*
 * A sphere released by a trigger. Start adds a frozen, kinematic Rigidbody to Sphere and turns
 * this object into a hidden, thin trigger slab. The first entry releases the sphere and pushes it
 * toward positive X with InitialForse.
 */
using UnityEngine;

public class SpherChase : MonoBehaviour
{
	public GameObject Sphere;

	public float InitialForse = 500f;

	public float SphereMass = 5f;

	private Rigidbody rb;

	private bool trigered;

	private void Start()
	{
		this.rb = this.Sphere.AddComponent<Rigidbody>();
		this.rb.isKinematic = true;
		this.rb.mass = this.SphereMass;
		this.rb.constraints = RigidbodyConstraints.FreezeAll;
		// This uses the same 0.1 by 10 by 10 slab shape as the track trigger points.
		base.GetComponent<BoxCollider>().size = new Vector3(0.1f, 10f, 10f);
		base.GetComponent<MeshRenderer>().enabled = false;
	}

	public void ActivateSphere()
	{
		this.rb.isKinematic = false;
		// Freezing Z position and X and Y rotation keeps the sphere in the track plane, rolling
		// only about Z.
		this.rb.constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
		this.rb.AddForce(Vector3.right * this.InitialForse);
	}

	private void OnTriggerEnter()
	{
		// The flag stops later entries from pushing the sphere again.
		if (!this.trigered)
		{
			Debug.Log("OnTriggerEnter");
			this.trigered = true;
			this.ActivateSphere();
		}
	}
}
