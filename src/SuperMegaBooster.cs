/*
 * Pushes the bike along its local z axis with an added ConstantForce and plays particles while
 * throttle is above zero. Force and particles switch only when the throttle crosses zero, while
 * the particle rotation follows the bike's pitch on every step.
 */
using UnityEngine;

public class SuperMegaBooster : MonoBehaviour
{
	public ParticleSystem BoosterParticles;

	private ConstantForce CF_Booster;

	private Transform BikeTransform;

	private bool BoostOn;

	private BikeControl BikeVehicle;

	private void Awake()
	{
		this.CF_Booster = base.gameObject.AddComponent<ConstantForce>();
		this.BikeVehicle = this.GetComponent<BikeControl>();
		this.BikeTransform = base.transform;
	}

	private void FixedUpdate()
	{
		if (this.BikeVehicle.throttle <= 0f)
		{
			this.ReelaseGas();
		}
		else
		{
			this.Gas();
		}
		// Euler x in degrees times pi/180 gives radians, e.g. 90 gives about 1.571.
		this.BoosterParticles.startRotation = this.BikeTransform.rotation.eulerAngles.x * Mathf.Deg2Rad;
	}

	private void Gas()
	{
		if (this.BoostOn)
		{
			return;
		}
		this.BoostOn = true;
		this.BoosterParticles.Play();
		// The force is set once when boost starts, e.g. a throttle of 0.5 gives 50, and stays at
		// that value until release.
		this.CF_Booster.relativeForce = new Vector3(0f, 0f, this.BikeVehicle.throttle * 100f);
	}

	private void ReelaseGas()
	{
		if (!this.BoostOn)
		{
			return;
		}
		this.BoostOn = false;
		this.BoosterParticles.Stop();
		this.BoosterParticles.Clear();
		this.CF_Booster.relativeForce = new Vector3(0f, 0f, 0f);
	}
}
