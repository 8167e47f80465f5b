/*
 * Hands out pooled sound objects for clips that are passed in directly or loaded from Resources by
 * path. Every play or loop call goes through GetPolledSound, which reuses an inactive object from
 * pool or creates one, and records it in active. put reverses this when a sound stops. Stopping by
 * clip searches active, and the master volume is read lazily from player preferences and applied
 * to each sound as it starts.
 */
using UnityEngine;
using System.Collections.Generic;

/*
 * 
 * Usage:
 * 
 *  Note: the audio file must sit in Assets/Resources/...
 *  ESoundManager.PlaySound( "NameOfFile" );
 *  or
 *  ESoundManager.PlaySound( "NameOfFile", position );
 */

public class ESoundManager
{	static float _masterVolume = -1;
    static List<EPooledSound> _pool;
	static List<EPooledSound> _active;
	static GameObject _poolGameObject;
	
	/// <summary>
	/// When no saved value exists, the volume is full (1) until a value is set.
	/// </summary>
	static void Init()
	{
        // load the volume if the player prefs key is there.
        if (PlayerPrefs.HasKey("ESoundManager_masterVolume"))
            _masterVolume = PlayerPrefs.GetFloat("ESoundManager_masterVolume");
        else
            _masterVolume = 1f;
	}
	
	#region play and loop sound functions
	public static EPooledSound PlaySound( string sound )
	{
        // Without a position, the sound plays at the main camera's position.
        return PlaySound( sound, Camera.main.transform.position );
	}
	
	public static EPooledSound PlaySound( string sound, Vector3 pos )
	{
		// load the sound
		var clip = Resources.Load( sound ) as AudioClip;
		// make sure the clip exists
		if( clip != null ) {
			return PlaySound( clip, pos );
		} else {
			Debug.LogWarning( "AudioClip not found in: " + sound );
		}

		// Reached only after the warning, when Resources.Load finds no AudioClip at that path, so
		// callers must check for null before using the result.
		return null;
	}
	
	public static EPooledSound PlaySound( AudioClip clip )
	{
        return PlaySound( clip, Camera.main.transform.position );
	}
	
	public static EPooledSound PlaySound( AudioClip clip, Vector3 pos )
	{
		// get an open slot
		var sound = GetPolledSound();
		// play the sound
		sound.Play( clip, pos );
		
		return sound;
	}

	
	public static EPooledSound LoopSound( string sound )
	{
        return LoopSound( sound, Camera.main.transform.position );
	}

	public static EPooledSound LoopSound( string sound, Vector3 pos )
	{	
		// load the sound
		var clip = Resources.Load( sound ) as AudioClip;
		// make sure the clip exists
		if( clip != null ) {
			return LoopSound( clip, pos );
		} else {
			Debug.LogWarning( "AudioClip not found in: " + sound );
		}
		
		return null;
	}
	
	
	public static EPooledSound LoopSound( AudioClip clip )
	{
        return LoopSound( clip, Camera.main.transform.position );
	}
	
	public static EPooledSound LoopSound( AudioClip clip, Vector3 pos )
	{
		// get an open slot
		var sound = GetPolledSound();
		// play the sound
		sound.Loop( clip, pos );
		
		return sound;
	}

	#endregion
 
	#region stop sound functions
	
	public static void StopSound( string sound )
	{
		// load the sound
		var clip = Resources.Load( sound ) as AudioClip;
		// make sure the clip exists
		if( clip != null ) {
			// The name is loaded again and its clip is compared with == against the clips of the
			// active sounds.
			StopSound( clip );
		} else {
			Debug.LogWarning( "AudioClip not found in: " + sound );
		}
	}
	
	
	public static void StopSound( AudioClip clip )
	{
		var sound = GetLoopedSound( clip );
		// if there is a sound to be stopped, lets stop it
		if( sound != null )	{			
			// Only the first active sound using this clip is stopped; any others with the same
			// clip keep playing.
			sound.Stop();
		}
	}
	
	/// <summary>
    /// this function is for matching loaded audio and playing audio.
	/// </summary>
	public static EPooledSound GetLoopedSound( AudioClip clip )
	{	List<EPooledSound> toClean = new List<EPooledSound>();
        // we cannot edit while enumerating. Delete all bad sounds after.
        foreach (EPooledSound loadedSound in active)
        {
            // Unity's == null is also true for destroyed components, so entries whose objects were
            // destroyed, for example along with a followed parent, are dropped here.
            if (loadedSound != null)
                toClean.Add(loadedSound);
        }
        // swap around sounds if any were deleted.
        _active = toClean;
		// Any active sound matches, looping or one-shot; for example, active [A:clipX, B:clipY]
		// searched with clipY returns B, and no match returns null.
		foreach( EPooledSound loadedSound in active )
		{	if( loadedSound.clip == clip )
				return loadedSound;
		}
		
		return null;
	}
	
	#endregion
	#region support functions
	public static void put( EPooledSound sound)
	{
		// GetPolledSound reactivates pooled objects before they are reused.
		sound.gameObject.SetActive( false );    
		pool.Add( sound );
		if( active.Contains( sound ) )
			active.Remove( sound );
	}

    /// <summary>
    /// Call this after setting masterVolume: the setter only stores and saves the value, so sounds
    /// already playing keep their old volume.
    /// </summary>
    public static void UpdateVolumeForPlayingSounds()
    {
        foreach (EPooledSound loadedSound in active)
        {
            if (loadedSound != null)
                loadedSound.audio.volume = _masterVolume;
        }
    }
	
	public static void clear()
	{
		// Only the lists are emptied; the sound objects are neither stopped nor destroyed.
		pool.Clear();
		active.Clear();
	}
	#endregion
	
	#region properties	
	public static GameObject poolGameObject {
		get {// create if it does not exist
			if( _poolGameObject == null )
			{
				_poolGameObject = new GameObject( "Sound Pool" );
				// DontDestroyOnLoad keeps this object, and the sounds parented to it, across scene
				// loads.
				GameObject.DontDestroyOnLoad( _poolGameObject );
			}
			return _poolGameObject;
		}
	}
	
    static public List<EPooledSound> pool {
		get {//create if  none exists
			if( _pool == null ){
				// The first access to the pool also loads the saved master volume.
				Init();
                
                _pool = new List<EPooledSound>();
			}
				
			return _pool;
		}
	}
	
	static public List<EPooledSound> active {
		get {//create if  none exists
			if( _active == null ){				
                _active = new List<EPooledSound>();
			}			
			return _active;
		}
	}
	
	public static float masterVolume {
        get
        {
            if(_masterVolume == -1)
                Init();
            return _masterVolume; 
        }
        set
        {
            // PlayerPrefs is written only when the value changes; setting 0.5 twice writes it
            // once.
            if (_masterVolume != value)
            {
                _masterVolume = value;
                PlayerPrefs.SetFloat("ESoundManager_masterVolume", _masterVolume);
            }
        }
	}	
	#endregion
	
	#region helpers
    /// <summary>
    /// this function finds an inative sound and puts to the active list, or creates a new sound
    /// then returns the found or new sound.
    /// </summary>
	static EPooledSound GetPolledSound()
	{	EPooledSound polledSound;
		// see if we have any unused sound effects created in our pool
		if( pool.Count > 0 )
		{
			// grab the first item in the pool
			polledSound = pool[0];
			// put appends returned sounds, so taking index 0 reuses the sound that has waited
			// longest.
			pool.Remove( polledSound );

            // put deactivated this object, and a disabled AudioSource does not play.
            polledSound.gameObject.SetActive(true);
		} else {// there are none available in the pool, we create a new one.
			polledSound = EPooledSound.Create();
			// set the parent to the pool for tidyness.
			polledSound.transform.parent = poolGameObject.transform;
		}
		// active list is only used when we need to stop a sound.
		// this could be avoided if each sound had a reference to the EPooledSound.
		active.Add( polledSound );
		return polledSound;
	}
	#endregion
}
