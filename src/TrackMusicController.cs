/*
 * Adds an audio source at start and loops one of four music tracks, picked at random, at the
 * player's saved music volume.
 */
using UnityEngine;

public class TrackMusicController : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		gameObject.AddComponent<AudioSource>();

		string path = "Sound/Music/MusicTrack";
		path += Random.Range (1, 5).ToString ();
		var musClip = Resources.Load(path) as AudioClip;
		audio.clip = musClip;

		audio.volume = Singletone<PlayerData>.Instance.MusicVolume;
		audio.loop = true;
		audio.Play();
	}
}
