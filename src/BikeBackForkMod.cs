/*
 * Each frame, aims backFork at the suspension, clears roll, adds BackForkXModifayer to the pitch
 * and turns 180 degrees about the local z axis; these are the same steps BikeControl runs in each
 * physics step.
 */
using UnityEngine;

public class BikeBackForkMod : MonoBehaviour
{
	public Transform backFork;

	public GameObject suspension;

	public float BackForkXModifayer = 160f;

	private void Update()
	{
		if (this.backFork != null)
		{
			this.backFork.LookAt(this.suspension.transform);
			Vector3 angles = this.backFork.transform.localRotation.eulerAngles;
			angles.z = 0f;
			angles.x = angles.x + this.BackForkXModifayer;
			this.backFork.transform.localRotation = Quaternion.Euler(angles);
			this.backFork.Rotate(new Vector3(0f, 0f, 1f), 180f);
		}
	}
}
