/*
 * Draws two buttons each GUI pass; the first plays the clip assigned in the inspector and the
 * second loads a clip by name, both at the main camera's position.
 */
using UnityEngine;

/* 
 * Demonstration of how to use the sound manager.
 */
public class UseExample : MonoBehaviour
{
    // To use this example, import a sound file into a Resources folder of the
    // project and assign it in the inspector to the clip field below.
    // The second button loads "sound_example_2" from a Resources folder by name,
    // without the extension.

    public AudioClip clip;
    
	void  OnGUI (){
		// GUI.Button returns true only on the click, so each press starts one new pooled sound.
		if (GUI.Button(new Rect(10, 10, 120, 45), "soundTest 1"))
		{
            ESoundManager.PlaySound( clip );
		}
		if (GUI.Button(new Rect(150, 10, 120, 45), "soundTest 2"))
		{
            ESoundManager.PlaySound( "sound_example_2" );
		}
	}
}
