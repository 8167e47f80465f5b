/*
 * Drives legacy Animation clips forward or backward by setting a clip state's normalizedTime and
 * speed before Play. Methods without "Anyway" share the animationIsRunning flag: the first call
 * sets it, and later calls return without doing anything until AnimationEnded clears it, normally
 * through an animation event routed by AnimationEvent. Overloads without a name use
 * obj.animation.name, which is the GameObject's name, so the clip must be named after the object.
 */
using UnityEngine;

public class AnimationManager : Singletone<AnimationManager> {

	/// <summary>
	/// Invoked from AnimationEvent.OnEventDetect when a clip reaches its event; callers assign the
	/// next step here.
	/// </summary>
	public System.Action DoNext;
	bool animationIsRunning = false;

	public bool AnimationIsRunning{
		get{ return animationIsRunning;}
	}

	public void AnimationEnded(){
		animationIsRunning = false;
	}

	public void RewindAnimationToEnd(GameObject obj){
		obj.animation.Play (obj.animation.name);
		// A time equal to the clip length jumps straight to the final frame.
		obj.animation[obj.animation.name].time = obj.animation[obj.animation.name].length;
		obj.animation[obj.animation.name].speed = 1;
	}

	public void RewindAnimationToEnd(GameObject obj, string name){
		obj.animation.Play (name);
		obj.animation[name].time = obj.animation[name].length;
		obj.animation[name].speed = 1;
	}

	public void PlayAnimationForwardAnyway(GameObject obj){
		obj.animation[obj.animation.name].normalizedTime = 0f;
		obj.animation[obj.animation.name].speed = 1f;
		obj.SetActive (true);
		obj.animation.Play (obj.animation.name);
	}

	public void ResetAnimationToStart(GameObject obj){
		obj.animation[obj.animation.name].normalizedTime = 0f;
		// Speed 0 freezes the state on its first frame without calling Play.
		obj.animation[obj.animation.name].speed = 0f;
	}

	public void PlayAnimationForwardAnyway(GameObject obj, string name){
		obj.animation[name].normalizedTime = 0f;
		obj.animation[name].speed = 1f;
		obj.animation.Play (name);
	}

	public void PlayAnimationForward(GameObject obj){
		if (animationIsRunning)
						return;

		animationIsRunning = true;
		
		obj.animation[obj.animation.name].normalizedTime = 0f;
		obj.animation[obj.animation.name].speed = 1f;
		obj.animation.Play (obj.animation.name);
	}

	public void PlayAnimationForward(GameObject obj, string name){
		if (animationIsRunning)
			return;
		
		animationIsRunning = true;
		
		obj.animation[name].normalizedTime = 0f;
		obj.animation[name].speed = 1f;
		obj.animation.Play (name);
	}

	public void PlayAnimationHideForward(GameObject obj){
		if (animationIsRunning)
			return;
		
		animationIsRunning = true;
		
		obj.animation[obj.animation.name + "_hide"].normalizedTime = 0f;
		obj.animation[obj.animation.name + "_hide"].speed = 1f;
		obj.animation.Play (obj.animation.name + "_hide");
	}

	public void PlayAnimationBackwardAnyway(GameObject obj){
		// Starting at normalizedTime 1 with negative speed plays the clip from end to start;
		// Play() with no name starts the component's default clip.
		obj.animation[obj.animation.name].normalizedTime = 1f;
		obj.animation[obj.animation.name].speed = -1f;
		obj.animation.Play ();
	}

	public void PlayAnimationBackwardAnyway(GameObject obj, float speed){
		obj.animation[obj.animation.name].normalizedTime = 1f;
		obj.animation[obj.animation.name].speed = -speed;
		obj.animation.Play ();
	}

	public void PlayAnimationBackwardAnyway(GameObject obj, string name){
		obj.animation[name].normalizedTime = 1f;
		obj.animation[name].speed = -1f;
		obj.animation.Play (name);
	}
    
	public void PlayAnimationBackward(GameObject obj){
		if (animationIsRunning)
			return;
		
		animationIsRunning = true;		
		obj.animation[obj.animation.name].normalizedTime = 1f;
		obj.animation[obj.animation.name].speed = -1f;
		obj.animation.Play ();
	}
	

}
