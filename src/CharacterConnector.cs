/*
 * Like BodyConnector, but it uses the ConfigurableJoint already on the object, which must be
 * present or Start throws.
 */
using UnityEngine;

public class CharacterConnector : MonoBehaviour
{
	public Rigidbody connectedBody;

	public Transform posRef;

	private void Start()
	{
		base.transform.position = this.posRef.transform.position;
		ConfigurableJoint joint = base.GetComponent<ConfigurableJoint>();
		joint.connectedBody = this.connectedBody;
	}
}
