/*
 * Turns childFork 270 degrees around X once on wake. Then, on each physics step, it points Fork at
 * the bike's front suspension while both exist.
 */
using UnityEngine;

public class FireStartedFrwardFork : MonoBehaviour
{
	public Transform Fork;

	public Transform childFork;

	public BikeControl bike;

	private void Awake()
	{
		this.childFork.Rotate(270f, 0f, 0f);
	}

	public void FixedUpdate()
	{
		if (this.Fork != null && this.bike.ForwardSuspension != null)
		{
			this.Fork.LookAt(this.bike.ForwardSuspension.transform);
		}
	}
}
