/*
 * Bike vehicle that, after the base update in each physics step, moves the front fork with the
 * front suspension joint, aims the back fork at the back joint, calls CalmSpeed and caps wheel
 * spin at maxWheelsRotationSpeed. Start must run first: it finds both joints through the wheels
 * named ForwardWheel and BackWheel and records the fork's offset from the front joint.
 */
using UnityEngine;

[RequireComponent(typeof(BikeParts))]
public class BikeControl : Vehicle2D
{
	public float accelerationFallOf = 0.3f;

	public float force;

	public Transform Fork;

	private Vector3 forkOffset;

	public Transform backFork;

	private ConfigurableJoint _forwardSuspension;

	private ConfigurableJoint _backSuspension;

	public float StartMaxSpeed;

	public GameObject source;

	public Rigidbody ForwardWheel;

	private Vector3 rotation = new Vector3(0f, 0f, 1f);

	public float BackForkXModifayer = 160f;

	public override void Awake()
	{
		base.Awake();
		// Keeps the starting limit, so RestoreMaxSpeedLimit can undo later changes to maxSpeed.
		this.StartMaxSpeed = this.maxSpeed;
	}

	public override void FixedUpdate()
	{
		base.FixedUpdate();
		if (this.Fork != null && this._forwardSuspension != null)
		{
			Vector3 suspensionPosition = this._forwardSuspension.transform.localPosition;
			// The fork keeps the offset recorded in Start, so it moves rigidly with the joint.
			this.Fork.localPosition = new Vector3(suspensionPosition.x + this.forkOffset.x, suspensionPosition.y + this.forkOffset.y, suspensionPosition.z + this.forkOffset.z);
		}
		if (this.backFork != null && this._backSuspension != null)
		{
			// Aims at the joint, drops roll, adds BackForkXModifayer to the pitch, then turns 180
			// degrees about the local z axis.
			this.backFork.LookAt(this._backSuspension.transform);
			Vector3 angles = this.backFork.transform.localRotation.eulerAngles;
			angles.z = 0f;
			angles.x = angles.x + this.BackForkXModifayer;
			this.backFork.transform.localRotation = Quaternion.Euler(angles);
			this.backFork.Rotate(this.rotation, 180f);
		}
		this.CalmSpeed();
		foreach (Wheel2D wheel in this.parts.wheels)
		{
			// Set on every step, so slider changes take effect at once.
			wheel.physics.maxAngularVelocity = this.maxWheelsRotationSpeed;
		}
	}

	public float minTorgue
	{
		get
		{
			// Ten percent of force, e.g. 5 for a force of 50.
			return this.force * 0.1f;
		}
	}

	public ConfigurableJoint ForwardSuspension
	{
		get
		{
			return this._forwardSuspension;
		}
	}

	public ConfigurableJoint BackSuspension
	{
		get
		{
			return this._backSuspension;
		}
	}

	public float maxTorgue
	{
		get
		{
			return this.force;
		}
		set
		{
			this.force = value;
		}
	}

	private void SetpOnGasForward()
	{
		base.ReleaseWheels();
	}

	private void SetpOnGasBack()
	{
		base.ReleaseWheels();
	}

	public override void SetTorque(float power)
	{
		this._power = power;
		// Torque scales with input, e.g. a power of 0.5 and a torque of 40 give 20.
		this._currentTorgue = power * this.torque;
	}

	public void RestoreMaxSpeedLimit()
	{
		this.maxSpeed = this.StartMaxSpeed;
	}

	public override void Start()
	{
		base.Start();
		this._forwardSuspension = this.parts.GetWheelByName("ForwardWheel").suspension.suspensionJoint;
		this._backSuspension = this.parts.GetWheelByName("BackWheel").suspension.suspensionJoint;
		if (this.Fork != null)
		{
			this.forkOffset = this.Fork.localPosition - this._forwardSuspension.transform.localPosition;
		}
	}
}
