/*
 * Turns a Player prefab into a static display model for the bike-selection screen. Awake strips
 * sound, input, head and throttle-emission components, stops animations and particles, brakes the
 * bike and destroys the Player. RemoveAllPhysics runs two seconds later, so the braked bike is
 * still simulated until its colliders, joints and bodies go. playerObject keeps the GameObject
 * reachable after the Player component is destroyed.
 */
using UnityEngine;

public class ChooseBikePrefabCleaner : MonoBehaviour
{
	GameObject playerObject;
	void Awake()
	{
		Player player = GetComponent<Player>();
		Destroy(GetComponentInChildren<BikeSoundManager>());
		Destroy(GetComponentInChildren<V2DInputController>());
        // VehicleSound and HeadController may be absent, hence the null checks before Destroy.
        VehicleSound vs = player.bike.GetComponent<VehicleSound>();
        if (vs != null) {
            Destroy(vs);
        }
		HeadController headController = player.GetComponentInChildren<HeadController>();
        if (headController != null)
        {
            Destroy(headController);
        }
		EmmitonToThrottle[] emm = player.GetComponentsInChildren<EmmitonToThrottle>();
		foreach(EmmitonToThrottle item in emm)
		{
			Destroy(item);
		}

		TandemHeadCollider[] tandemHC = player.rider.GetComponentsInChildren<TandemHeadCollider>();
		foreach(TandemHeadCollider item in tandemHC)
		{
			Destroy(item);
		}

		WheelSound[] wSounds = player.GetComponentsInChildren<WheelSound>();
		foreach(WheelSound item in wSounds)
		{
			Destroy(item);
		}

		Animation[] animations = player.GetComponentsInChildren<Animation>();
		foreach(Animation anim in animations)
		{
			anim.Stop();
		}

		ParticleSystem[] particles = player.GetComponentsInChildren<ParticleSystem>();
		foreach(ParticleSystem particle in particles)
		{
			// Each emitter is stopped and its GameObject deactivated, so no particles remain on
			// the display model.
			particle.Stop();
			particle.gameObject.SetActive(false);
		}

		player.bike.StepOnBrake();
		playerObject= player.gameObject;
		// Invoke finds the method by its name string, so renaming RemoveAllPhysics needs this
		// string changed too.
		Invoke("RemoveAllPhysics",2f);
		Destroy(player);
	}

	private void RemoveAllPhysics()
	{
		// BikeControl is looked up from this component's own object, while every later search goes
		// through playerObject.
		Destroy(GetComponentInChildren<BikeControl>());
		RotationC[] rotationC = playerObject.GetComponentsInChildren<RotationC>();
		foreach(RotationC item in rotationC)
		{
			Destroy(item);
		}
		Collider[] colliders = playerObject.GetComponentsInChildren<Collider>();
		foreach(Collider item in colliders)
		{
			Destroy(item);
		}
		Joint[] joints = playerObject.GetComponentsInChildren<Joint>();
		foreach(Joint item in joints)
		{
			Destroy(item);
		}
		ConstantForce[] constForce = playerObject.GetComponentsInChildren<ConstantForce>();
		foreach(ConstantForce item in constForce)
		{
			Destroy(item);
		}
		// Joints and ConstantForce require a Rigidbody, so they are destroyed before the
		// Rigidbodies.
		Rigidbody[] rigidBodyies = playerObject.GetComponentsInChildren<Rigidbody>();
		foreach(Rigidbody item in rigidBodyies)
		{
			Destroy(item);
		}
	}
}
