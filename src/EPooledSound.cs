/*
 * Wraps one GameObject that has an AudioSource, which the sound manager hands out, reuses and
 * takes back. Play starts a one-shot sound and schedules a callback for the clip's length that
 * calls Stop. The loop methods leave the sound running until Stop is called. Stop returns the
 * component to the manager's pool, where it stays inactive until it is handed out again.
 */
using UnityEngine;

public class EPooledSound : MonoBehaviour
{
	public EPooledSound()
	{
	}
	
	// utility function to add this component to a game object
	public static EPooledSound Create()
	{
        // Awake runs during AddComponent, so the returned component already has its AudioSource
        // set up.
        return new GameObject("PooledSound").AddComponent<EPooledSound>();
	}
	
	void Awake()
	{
        // next, add an audio source to a gamobject
        gameObject.AddComponent<AudioSource>();
        // set some standard properties.
        audio.maxDistance = EasySoundConfig.MAX_PAN_DISTANCE;
        audio.rolloffMode = EasySoundConfig.ROLLOF_FMODE;
	}
	
	public void Play( AudioClip clip, Vector3 pos )
	{
        // set the name to represent what sound it is loading
        name = clip.name;
		transform.parent = ESoundManager.poolGameObject.transform;
		transform.position = pos;
		audio.clip = clip;
		// dont want them looping, so lets set them to false
		audio.loop = false;
		audio.volume = ESoundManager.masterVolume;
		audio.Play();
        // After clip.length seconds, onPlayComplete calls Stop and the object goes back to the
        // pool; for example, a 2.5 s clip is reclaimed 2.5 s after it starts.
        Invoke("onPlayComplete", clip.length);
	}
	
	public void Loop( AudioClip clip, Vector3 pos )
	{
        // set the name to represent what sound it is loading
        name = clip.name;
		transform.parent = ESoundManager.poolGameObject.transform;
		transform.position = pos;
		audio.loop = true;
		audio.clip = clip;
		audio.volume = ESoundManager.masterVolume;
		audio.Play();		
	}
	
	public void LoopAndFollow( AudioClip clip, Transform transf )
	{
        // set the name to represent what sound it is loading
        name = clip.name;
		// With transf as the parent, the sound moves with that object instead of staying under the
		// pool object.
		transform.parent = transf;
		transform.localPosition = Vector3.zero;
		audio.loop = true;
		audio.clip = clip;
		audio.volume = ESoundManager.masterVolume;
		audio.Play();		
	}
	
	public void Resume()
	{
		audio.Play();	
	}
	
	public void Stop()
	{
        // Cancelling the pending timer means an early Stop leaves no callback behind that would
        // stop this object again after it is reused for another sound.
        CancelInvoke("onPlayComplete");
		audio.Stop();
		ESoundManager.put( this );
	}
	
	public AudioClip clip {
		get {
			return audio.clip;
		}
	}

    void onPlayComplete()
    {
        Stop();
    }
	
}
