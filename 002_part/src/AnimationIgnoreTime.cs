/*
 * Advances the default clip by unscaled time each frame and samples it, so it keeps moving when
 * Time.timeScale is zero.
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
		state.time += Time.unscaledDeltaTime;
		currentAnimation.Sample();
	}
	
}
