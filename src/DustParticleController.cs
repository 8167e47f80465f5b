/*
 * Every physics step, logs the bike's speed divided by the wheel's angular speed.
 */
using UnityEngine;

public class DustParticleController : MonoBehaviour
{
	public BikeControl bike;
	public Wheel2D wheel;

	void FixedUpdate()
	{
		Debug.Log(bike.speed/wheel.angularSpeed);
	}
}
