/*
 * Drives two looping rolling sounds for a bike from its throttle and rear-wheel spin. Start
 * creates both sources already playing but muted, and after that FixedUpdate only changes their
 * volume and pitch each physics step. The base class's Start and OnInteractionEnded tie the sounds
 * to game events and end them. Every volume is multiplied by the player's sound setting as the
 * last step.
 */
using UnityEngine;
using System.Collections.Generic;

public class BikeSoundManager : VehicleSound
{
	public AudioClip rollSound;
	public AudioClip FreeRollSound;
	public Wheel2D rtarget;
	AudioSource freeRoll;
	AudioSource pedalRoll;
	List<Wheel2D> wheels;

    protected override void Start()
    {
        // Without a gameplay controller the component only disables itself; a near-zero volume
        // setting removes it outright.
        if (!Singletone<GamePlayController>.HasInstance)
        {
            enabled = false;
            return;
        }
        else if (Singletone<PlayerData>.Instance.SoundVolume <= 0.01)
        {
            enabled = false;
            Destroy(this);
            return;
        }

        freeRoll = new GameObject("freeRoll").AddComponent<AudioSource>();
        pedalRoll = new GameObject("pedalRoll").AddComponent<AudioSource>();

        freeRoll.clip = FreeRollSound;
        freeRoll.loop = true;
        freeRoll.volume = 0f;
        freeRoll.Play();

        pedalRoll.clip = rollSound;
        pedalRoll.loop = true;
        pedalRoll.volume = 0f;
        pedalRoll.Play();

        gameObject.AddComponent<AudioSource>();

        base.Start();
    }

	protected virtual void FixedUpdate()
	{
		if(Singletone<GameUIController>.Instance.IsPaused)
		{
			pedalRoll.volume = 0f;
			freeRoll.volume = 0f;
			return;
		}
		
		// Above 0.8 throttle only the pedal loop plays, at a fixed 0.4 before volume scaling.
		if(Bike.throttle > 0.8f)
		{
			pedalRoll.volume = 0.4f;
			freeRoll.volume = 0f;
		}
		else
		{
			pedalRoll.volume = 0f;

			if(rtarget != null)
			{
				// Spin is divided by three times the maximum wheel rotation speed, so a wheel at
				// that maximum gives 1/3: pitch about 1.03 and volume 0.33.
				float angularVelocity = rtarget.rigidbody.angularVelocity.z / (Bike.maxWheelsRotationSpeed * 3f);
				angularVelocity = Mathf.Abs(angularVelocity);
				freeRoll.pitch = 0.7f + angularVelocity;
				freeRoll.volume = 0f + angularVelocity;
			}
			else
			{
				// Without a target wheel the free-roll loop plays at full level.
				freeRoll.volume = 1f;
			}
		}

        // Scaling comes after the branches so every path, including the fixed levels, follows the
        // player's setting; the pause branch has already returned with both at zero.
        freeRoll.volume *= Singletone<PlayerData>.Instance.SoundVolume;
        pedalRoll.volume *= Singletone<PlayerData>.Instance.SoundVolume;
	}

    protected override void OnInteractionEnded()
    {
        freeRoll.Stop();
        pedalRoll.Stop();
        base.OnInteractionEnded();
    }
}
