/*
 * Plays two looping engine clips whose volume and pitch follow the vehicle's engine speed each
 * frame, and plays a one-shot gear clip whenever the vehicle dispatches a gear switch event.
 */
using UnityEngine;

/// <summary>
/// Manages engine sound
/// </summary>
public class V2DSoundManager : MonoBehaviour {

	public float soundMod = 0.2f;
	public float pithcMod = 0.5f;
	public AudioClip engine;
	public AudioClip engineEasy;
	public AudioClip gear;
	private Vehicle2D v;
	private AudioSource engineEasySoundSource;
	// Use this for initialization

    void Awake()
    {
		gameObject.AddComponent<AudioSource> ();
        audio.volume = 0;
        audio.clip = engine;
        audio.loop = true;
        audio.Play();

        // The second source sits on its own child object, so both loops can play at once with
        // separate volumes.
        engineEasySoundSource = new GameObject ("e2").AddComponent<AudioSource> ();
		engineEasySoundSource.volume = 0;
		engineEasySoundSource.clip = engineEasy;
		engineEasySoundSource.loop = true;
		engineEasySoundSource.Play ();

		engineEasySoundSource.transform.parent = transform;
		engineEasySoundSource.transform.localPosition = Vector3.zero;

		v = GetComponent<Vehicle2D> ();
		// OnGearSwitch runs each time Vehicle2D dispatches GEAR_SWITHC.
		GetComponent<Vehicle2D>().addEventListener(Vehicle2D.GEAR_SWITHC, OnGearSwitch);

    }
	
	// Update is called once per frame
	void Update () {

		// For example, 4000 RPM with MaxRPM 8000 gives val 0.5, so the main volume is 0.7, the
		// pitch is 1.0 and the easy loop's volume is 0.2.
		float val = (float)v.currentRMP / (float)v.template.MaxRPM;
		audio.volume = val + soundMod;
		audio.pitch = pithcMod + val;
		engineEasySoundSource.volume = 1-(val)-0.3f;
	}

	void OnGearSwitch()
	{
		audio.PlayOneShot (gear);
		
	}

}
