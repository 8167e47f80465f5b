/*
 * Drives the current bike from the race controls. The gas, brake and tilt buttons of
 * GameUIController set the throttle, lock or free the wheels and lean the bike; with gyro
 * controls the lean comes from how far the device is turned (landscape, turned clockwise leans
 * forward), scaled by the saved gyro sensitivity (0 to 5, 5 the full scale). The lean is
 * applied on every physics step while there is a bike.
 */
using UnityEngine;

public class BikeMovementController : MonoBehaviour
{
	/// <summary>
	/// A device turned this far (in g along its side) leans the bike fully at full sensitivity.
	/// </summary>
	private const float FULL_GYRO_TILT = 0.5f;

	private GamePlayController _GamePlay;
	private float _ButtonsTilt;

	void Awake()
	{
		_GamePlay = GetComponent<GamePlayController>();

		GameUIController ui = Singletone<GameUIController>.Instance;
		ui.OnGoPress += Gas;
		ui.OnGoRelease += ReleaseGas;
		ui.OnStopPress += Brake;
		ui.OnStopRelease += ReleaseBrake;
		ui.OnTiltLeftPress += TiltLeft;
		ui.OnTiltLeftRelease += ReleaseTilt;
		ui.OnTiltRightPress += TiltRight;
		ui.OnTiltRightRelease += ReleaseTilt;
	}

	void OnDestroy()
	{
		if (!Singletone<GameUIController>.HasInstance) return;

		GameUIController ui = Singletone<GameUIController>.Instance;
		ui.OnGoPress -= Gas;
		ui.OnGoRelease -= ReleaseGas;
		ui.OnStopPress -= Brake;
		ui.OnStopRelease -= ReleaseBrake;
		ui.OnTiltLeftPress -= TiltLeft;
		ui.OnTiltLeftRelease -= ReleaseTilt;
		ui.OnTiltRightPress -= TiltRight;
		ui.OnTiltRightRelease -= ReleaseTilt;
	}

	void FixedUpdate()
	{
		BikeControl bike = CurrentBike;
		if (bike == null) return;

		if (Singletone<PlayerData>.Instance.ControlType == ControlType.gyro)
		{
			float sensitivity = Singletone<PlayerData>.Instance.GyroSensivity / 5f;
			bike.SetTilt(Mathf.Clamp(-Input.acceleration.y / FULL_GYRO_TILT * sensitivity, -1f, 1f));
		}
		else
		{
			bike.SetTilt(_ButtonsTilt);
		}
	}

	private BikeControl CurrentBike
	{
		get
		{
			Player player = _GamePlay.CurrentPlayer;
			return player == null ? null : player.bike;
		}
	}

	private void Gas()
	{
		BikeControl bike = CurrentBike;
		if (bike == null) return;

		bike.ReleaseWheels();
		bike.SetTorque(1f);
	}

	private void ReleaseGas()
	{
		BikeControl bike = CurrentBike;
		if (bike == null) return;

		bike.SetTorque(0f);
	}

	private void Brake()
	{
		BikeControl bike = CurrentBike;
		if (bike == null) return;

		bike.SetTorque(0f);
		bike.StepOnBrake();
	}

	private void ReleaseBrake()
	{
		BikeControl bike = CurrentBike;
		if (bike == null) return;

		bike.ReleaseWheels();
	}

	private void TiltLeft()
	{
		_ButtonsTilt = -1f;
	}

	private void TiltRight()
	{
		_ButtonsTilt = 1f;
	}

	private void ReleaseTilt()
	{
		_ButtonsTilt = 0f;
	}
}
