/*
 * Keeps fork at the local offset from suspension that Start measured, so the fork follows the
 * suspension's movement every frame; the two offsets line up only when both objects share the same
 * parent space.
 */
using UnityEngine;

public class BikeFork : MonoBehaviour
{
	public GameObject fork;

	public GameObject suspension;

	private Vector3 forkOffset;

	private void Start()
	{
		this.forkOffset = this.fork.transform.localPosition - this.suspension.transform.localPosition;
	}

	private void Update()
	{
		Vector3 suspensionPosition = this.suspension.transform.localPosition;
		this.fork.transform.localPosition = new Vector3(suspensionPosition.x + this.forkOffset.x, suspensionPosition.y + this.forkOffset.y, suspensionPosition.z + this.forkOffset.z);
	}
}
