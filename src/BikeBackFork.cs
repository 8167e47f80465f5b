/*
 * Each frame turns fork to look at suspension and clears the roll angle, so the fork swings only
 * about its other axes.
 */
using UnityEngine;

public class BikeBackFork : MonoBehaviour
{
	public GameObject fork;

	public GameObject suspension;

	private void Update()
	{
		this.fork.transform.LookAt(this.suspension.transform);
		Vector3 angles = this.fork.transform.localRotation.eulerAngles;
		angles.z = 0f;
		this.fork.transform.localRotation = Quaternion.Euler(angles);
	}
}
