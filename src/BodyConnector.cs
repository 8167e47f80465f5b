/*
 * At start, moves this object to posRef's position, then welds it to connectedBody with a new
 * FixedJoint.
 */
using UnityEngine;

public class BodyConnector : MonoBehaviour
{
	public Rigidbody connectedBody;

	public Transform posRef;

	private void Start()
	{
		// The object is moved before the joint exists, so the weld holds this aligned pose.
		base.transform.position = this.posRef.transform.position;
		FixedJoint fixedJoint = base.gameObject.AddComponent<FixedJoint>();
		fixedJoint.connectedBody = this.connectedBody;
	}
}
