/*
 * A wheel's suspension: a body joined to the vehicle by suspensionJoint, free to slide Limit up
 * or down along its own up axis (the joint's linear limit), with the tunables of its spring
 * (Spring, Damper, maximumForce: the joint's y drive); Stroke (2 * Limit) is its whole travel.
 * Its wheel is a child. limitRenderer marks the fully compressed end, Limit above where the
 * suspension starts (the middle of its travel), so the distance between the two shows how far
 * the suspension is compressed.
 */
using UnityEngine;

public class Suspension2D : MonoBehaviour
{
	public Transform limitRenderer;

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

	public float Spring
	{
		get { return suspensionJoint.yDrive.positionSpring; }
		set { JointDrive drive = suspensionJoint.yDrive; drive.positionSpring = value; suspensionJoint.yDrive = drive; }
	}

	public float Damper
	{
		get { return suspensionJoint.yDrive.positionDamper; }
		set { JointDrive drive = suspensionJoint.yDrive; drive.positionDamper = value; suspensionJoint.yDrive = drive; }
	}

	public float maximumForce
	{
		get { return suspensionJoint.yDrive.maximumForce; }
		set { JointDrive drive = suspensionJoint.yDrive; drive.maximumForce = value; suspensionJoint.yDrive = drive; }
	}

	public float Limit
	{
		get { return suspensionJoint.linearLimit.limit; }
		set { SoftJointLimit limit = suspensionJoint.linearLimit; limit.limit = value; suspensionJoint.linearLimit = limit; }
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
