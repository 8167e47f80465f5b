/*
 * A wheel's suspension: a body joined to the vehicle by suspensionJoint, free to slide Limit up
 * or down along its own up axis, with the tunables of its spring (Spring, Damper, maximumForce);
 * Stroke (2 * Limit) is its whole travel. Its wheel is a child. limitRenderer marks the fully
 * compressed end, Limit above where the suspension starts (the middle of its travel), so the
 * distance between the two shows how far the suspension is compressed.
 */
using UnityEngine;

public class Suspension2D : MonoBehaviour
{
	public Transform limitRenderer;

	public float Spring;
	public float Damper;
	public float maximumForce;
	public float Limit;

	private ConfigurableJoint _suspensionJoint;

	public ConfigurableJoint suspensionJoint
	{
		get
		{
			if (_suspensionJoint == null)
			{
				_suspensionJoint = GetComponent<ConfigurableJoint>();
			}
			return _suspensionJoint;
		}
	}

	public Wheel2D connectedWheel
	{
		get { return GetComponentInChildren<Wheel2D>(); }
	}

	public float Stroke
	{
		get { return Limit * 2; }
	}

	public void SetConnectedBody(Rigidbody body)
	{
		suspensionJoint.connectedBody = body;
	}

	public void SetName(string wheelName)
	{
		name = wheelName + " Suspension";
	}

	public void UpdateLimitRenderer()
	{
		if (limitRenderer == null)
		{
			limitRenderer = Vehicle2DConctructor.CreateSuspensionLimitRenderer();
			limitRenderer.parent = transform.parent.GetComponent<Vehicle2D>().serviceTransfrom;
		}
		limitRenderer.position = transform.position + transform.up * Limit;
	}
}
