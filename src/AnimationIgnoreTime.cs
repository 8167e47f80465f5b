/*
 * Adds to the default clip the unscaled time that the engine's scaled step leaves out each frame and
 * samples it, so it keeps moving at real speed when Time.timeScale is zero.
 */
using UnityEngine;

[RequireComponent(typeof(Animation))]
public class AnimationIgnoreTime : MonoBehaviour {

	private Animation currentAnimation;
	
	private void Start() 
	{		
		currentAnimation = GetComponent<Animation>();
	}
		
	private void Update() 
	{
		if (!currentAnimation.isPlaying)
			return;

		var state = currentAnimation[currentAnimation.clip.name];		
		state.time += Time.unscaledDeltaTime - Time.deltaTime;
		currentAnimation.Sample();
	}
	
}
