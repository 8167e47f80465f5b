/*
 * Places each arm bone at its example bone's world position moved along world z, with one fixed
 * set of offsets and no BMX switch. Bones are set in the order shoulder, arm, elbow, hand.
 */
using UnityEngine;

public class HandFollow_moto83 : MonoBehaviour {

		public Transform shoulder;
		public Transform arm;
		public Transform elbow;
		public Transform hand;
		public Transform example_shoulder;
		public Transform example_arm;
		public Transform example_elbow;
		public Transform example_hand;
	
		private float shoulder_offset_z = 0.09f;
		private float elbow_offset_z = 0.19f;
		private float arm_offset_z = 0.21f;
		private float hand_offset_z = 0.24f;
	
		void Update () {
				setOffset (shoulder, example_shoulder, shoulder_offset_z);
				setOffset (arm, example_arm, arm_offset_z);
				setOffset (elbow, example_elbow, elbow_offset_z);
				setOffset (hand, example_hand, hand_offset_z);
		}
	
		/// <summary>
		/// Example: target at z 1.0 with the hand offset places owner at z 1.24, with x and y
		/// copied from target.
		/// </summary>
		void setOffset (Transform owner, Transform target, float offset)
		{
				Vector3 temp = target.position;
				temp.z += offset;
				owner.position = temp;
		}
}
