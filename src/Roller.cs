/*
 * Conveyor-like roller that scrolls its child's material at speed/100 and keeps pushing each
 * touching rigidbody along its forward axis.
 */
using UnityEngine;

public class Roller : MonoBehaviour {
	private AnimateMaterial rollerAnimation;
	public  float speed = 10;
	
	void Start(){
		rollerAnimation= GetComponentInChildren<AnimateMaterial>();
		rollerAnimation.uvAnimationRate = new Vector2(0,-speed/100);
	}

	void OnCollisionStay(Collision collisionInfo)
	{
		// A force of speed, applied on every physics step while the contact lasts.
		collisionInfo.rigidbody.AddForce(transform.forward*speed);
	}
}
