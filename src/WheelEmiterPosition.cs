/*
 * Marks where a wheel's dust and slip particles come out. It keeps its place and rotation
 * relative to the wheel's centre, so the emitter follows the wheel without spinning with it.
 */
using UnityEngine;

public class WheelEmiterPosition : MonoBehaviour
{
	public Wheel2D wheel;

	private Vector3 _Offset;
	private Quaternion _Rotation;

	void Start()
	{
		_Offset = transform.position - wheel.transform.position;
		_Rotation = transform.rotation;
	}

	void LateUpdate()
	{
		transform.position = wheel.transform.position + _Offset;
		transform.rotation = _Rotation;
	}
}
