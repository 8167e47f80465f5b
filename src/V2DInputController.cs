/*
 * Turns keyboard input into vehicle control. Update samples the horizontal axis and fires go and
 * stop press or release events when keys change state. FixedUpdate then passes the latest axis
 * value to the vehicle's SetTilt. The vehicle is found lazily on the same GameObject.
 */
using System;
using UnityEngine;

public class V2DInputController : MonoBehaviour
{
	/// <summary>
	/// Latest Horizontal axis value; Update writes it and FixedUpdate consumes it.
	/// </summary>
	private float h;

	private Vehicle2D _vehicle;

	/// <summary>
	/// Starts as an empty delegate, so it can be invoked without a null check even when nothing has
	/// subscribed.
	/// </summary>
	private Action onGoPress = () => { };

	private Action onGoRelease = () => { };

	private Action onStopPress = () => { };

	private Action onStopRelease = () => { };

	public event Action OnGoPress
	{
		add
		{
			this.onGoPress = (Action)Delegate.Combine(this.onGoPress, value);
		}
		remove
		{
			this.onGoPress = (Action)Delegate.Remove(this.onGoPress, value);
		}
	}

	public event Action OnGoRelease
	{
		add
		{
			this.onGoRelease = (Action)Delegate.Combine(this.onGoRelease, value);
		}
		remove
		{
			this.onGoRelease = (Action)Delegate.Remove(this.onGoRelease, value);
		}
	}

	public event Action OnStopPress
	{
		add
		{
			this.onStopPress = (Action)Delegate.Combine(this.onStopPress, value);
		}
		remove
		{
			this.onStopPress = (Action)Delegate.Remove(this.onStopPress, value);
		}
	}

	public event Action OnStopRelease
	{
		add
		{
			this.onStopRelease = (Action)Delegate.Combine(this.onStopRelease, value);
		}
		remove
		{
			this.onStopRelease = (Action)Delegate.Remove(this.onStopRelease, value);
		}
	}

	private void FixedUpdate()
	{
		this.vehicle.SetTilt(this.h);
	}

	public Vehicle2D vehicle
	{
		get
		{
			if (this._vehicle == null)
			{
				this._vehicle = this.GetComponent<Vehicle2D>();
			}
			return this._vehicle;
		}
	}

	private void Update()
	{
		// Key edges are read here and not in FixedUpdate, because GetKeyDown and GetKeyUp are true
		// for only one frame.
		this.h = Input.GetAxis("Horizontal");
		if (Input.GetKeyDown(KeyCode.UpArrow) || Input.GetKeyDown(KeyCode.W))
		{
			this.onGoPress();
		}
		if (Input.GetKeyUp(KeyCode.UpArrow) || Input.GetKeyUp(KeyCode.W))
		{
			this.onGoRelease();
		}
		if (Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.S) || Input.GetKeyDown(KeyCode.DownArrow))
		{
			this.onStopPress();
		}
		if (Input.GetKeyUp(KeyCode.Space) || Input.GetKeyUp(KeyCode.S) || Input.GetKeyUp(KeyCode.DownArrow))
		{
			this.onStopRelease();
		}
	}
}
