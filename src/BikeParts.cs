/*
 * Finds the bike's front and back suspensions and wheels among its children by their type tags in
 * Awake, and exposes them read-only; RegisterWheels can replace the wheels later.
 */
using UnityEngine;

public class BikeParts : Vehicle2DParts
{
	private Suspension _backdSuspension;

	private Suspension _forwardSuspension;

	private Wheel _backWheel;

	private Wheel _forwardWheel;

	public Suspension backdSuspension
	{
		get
		{
			return this._backdSuspension;
		}
	}

	public Suspension forwardSuspension
	{
		get
		{
			return this._forwardSuspension;
		}
	}

	public Wheel backWheel
	{
		get
		{
			return this._backWheel;
		}
	}

	public Wheel forwardWheel
	{
		get
		{
			return this._forwardWheel;
		}
	}

	private void Awake()
	{
		// Searches this object and its active children; if two components share a tag, the last
		// one found wins, and other tags are ignored.
		Suspension[] childSuspensions = this.gameObject.transform.GetComponentsInChildren<Suspension>();
		foreach (Suspension suspension in childSuspensions)
		{
			if (suspension.type == SuspensionType.FORWARD)
			{
				this._forwardSuspension = suspension;
			}
			if (suspension.type == SuspensionType.BACK)
			{
				this._backdSuspension = suspension;
			}
		}
		Wheel[] childWheels = this.gameObject.transform.GetComponentsInChildren<Wheel>();
		foreach (Wheel wheel in childWheels)
		{
			if (wheel.type == WheelType.FORWARD)
			{
				this._forwardWheel = wheel;
			}
			if (wheel.type == WheelType.BACK)
			{
				this._backWheel = wheel;
			}
		}
	}

	public void RegisterWheels(Wheel forward, Wheel back)
	{
		// Replaces the wheels found in Awake.
		this._backWheel = back;
		this._forwardWheel = forward;
	}
}
