/*
 * Receives animation events and forwards them to the AnimationManager singleton, or plays another
 * clip by name.
 */
using System;
using UnityEngine;

public class AnimationEvent : MonoBehaviour {

	public void OnEventDetect()
	{
		Singletone<AnimationManager>.Instance.DoNext();
	}

	public void OnAnimationEnd()
	{
		Singletone<AnimationManager>.Instance.AnimationEnded();
	}

	public void StartOtherAnimation(String name){
		Debug.Log (name);
		animation.Play (name);
	}

}
