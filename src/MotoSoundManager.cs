/*
 * Plays engine sounds for a motorbike. Three muted looping sources (slow run, run, air) get their
 * volumes in FixedUpdate from throttle and ground contact. One-shot Hit and Reelase sources play
 * on gas press, gas release, death and restart events. Start makes all sources children of the
 * bike, subscribes the handlers and keeps FixedUpdate off for 0.2 s through ActivateSound.
 * OnInteractionEnded unsubscribes, stops every source and then runs the base version.
 */
using UnityEngine;

public class MotoSoundManager : VehicleSound
{
	public AudioClip EngineHit;
	public AudioClip EngineReelase;
	public AudioClip EngineSlowRun;
	public AudioClip EngineRun;
	public AudioClip EngineAir;
	AudioSource Hit;
	AudioSource Reelase;
	AudioSource ESlowRun;
	AudioSource ERun;
	AudioSource EAir;

    protected override void Start()
    {
        // With a near-silent setting the component is removed before any source is created.
        if (Singletone<PlayerData>.Instance.SoundVolume <= 0.01)
        {
            enabled = false;
            Destroy(this);
            return;
        }

        gameObject.AddComponent<AudioSource>();

        GameObject hit = new GameObject("Hit");
        this.Hit = hit.AddComponent<AudioSource>();
        hit.transform.parent = transform;
        // Hit.audio is the AudioSource on Hit's own object, so this sets the clip on Hit itself.
        Hit.audio.clip = EngineHit;

        ESlowRun = new GameObject("ESlowRun").AddComponent<AudioSource>();
        ERun = new GameObject("ERun").AddComponent<AudioSource>();
        EAir = new GameObject("EAir").AddComponent<AudioSource>();

        ESlowRun.clip = EngineSlowRun;
        ESlowRun.loop = true;
        ESlowRun.volume = 0f;
        ESlowRun.Play();
        // Parented so each source follows the bike.
        ESlowRun.transform.parent = transform;

        ERun.clip = EngineRun;
        ERun.loop = true;
        ERun.volume = 0f;
        ERun.Play();
        ERun.transform.parent = transform;

        EAir.clip = EngineAir;
        EAir.loop = true;
        EAir.volume = 0f;
        EAir.Play();
        EAir.transform.parent = transform;

        Reelase = new GameObject("Reelase").AddComponent<AudioSource>();
        Reelase.clip = EngineReelase;
        Reelase.transform.parent = transform;

        Singletone<GameUIController>.Instance.OnGoPress += OnGasHit;
        Singletone<GameUIController>.Instance.OnGoRelease += OnReelaseGas;

        Singletone<GamePlayController>.Instance.OnDieAction += OnReelaseGas;
        Singletone<GamePlayController>.Instance.OnRestartAction += OnReelaseGas;

        // Disabling stops FixedUpdate until ActivateSound turns it back on 0.2 s later; Invoke
        // still fires on a disabled component.
        enabled = false;
        Invoke("ActivateSound", 0.2f);

        // The base Start runs even though the component is disabled here.
        base.Start();
    }

	protected void FixedUpdate()
	{
		if(Singletone<GameUIController>.Instance.IsPaused)
		{
			ESlowRun.volume = 0f;
			ERun.volume = 0f;
			EAir.volume = 0f;
			return;
		}


		// Slow-run volume falls as throttle rises: throttle 0 gives 0.6, and 0.6 or more gives
		// zero or less.
		ESlowRun.volume = 1f - Bike.throttle - 0.4f;
		ERun.volume = Bike.throttle;

		if(!Bike.IsGrounded)
		{
			// Only full throttle in the air switches to the air loop, and only when an air clip is
			// assigned; otherwise the run loop plays at full level.
			if(Bike.throttle == 1)
			{
				if(EngineAir != null)
				{
					EAir.volume = 1f;
					ERun.volume = 0f;
				}
				else
				{
					EAir.volume = 0f;
					ERun.volume = 1f;
				}
			}
			else
			{
				EAir.volume = 0f;
			}
		}
		else
		{
			EAir.volume = 0f;
		}

        // Loop volumes are scaled last here, while Hit and Reelase take the setting directly when
        // they play.
        ESlowRun.volume *= Singletone<PlayerData>.Instance.SoundVolume;
        ERun.volume *= Singletone<PlayerData>.Instance.SoundVolume;
        EAir.volume *= Singletone<PlayerData>.Instance.SoundVolume;

    }

    void ActivateSound()
    {
        enabled = true;
    }

	void OnReelaseGas()
	{
		// Gas release, death and restart share this handler, and each one plays the release clip
		// at the player's volume.
		Reelase.volume = Singletone<PlayerData>.Instance.SoundVolume;
        Reelase.Play();
	}

	void OnGasHit()
	{
		Hit.volume = Singletone<PlayerData>.Instance.SoundVolume;
        Hit.Play();
	}

    protected override void OnInteractionEnded()
    {
        // Unsubscribed first because the base version destroys this component, while the
        // controllers raising these events remain.
        Singletone<GameUIController>.Instance.OnGoPress -= OnGasHit;
        Singletone<GameUIController>.Instance.OnGoRelease -= OnReelaseGas;

        Singletone<GamePlayController>.Instance.OnDieAction -= OnReelaseGas;
        Singletone<GamePlayController>.Instance.OnRestartAction -= OnReelaseGas;

        Hit.Stop();
        Reelase.Stop();
        ESlowRun.Stop();
        ERun.Stop();
        EAir.Stop();

        base.OnInteractionEnded();
    }
}
