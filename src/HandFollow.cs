/*
 * Every frame, pins each arm bone (shoulder, elbow, arm and hand) to the world position of its
 * matching example bone, moved forward along world z by a fixed amount per bone. The shoulder
 * offset is shared, and isBMX picks a second, smaller set of offsets for the other three bones.
 */
using UnityEngine;

public class HandFollow : MonoBehaviour {

		public Transform shoulder;
		public Transform elbow;
		public Transform arm;
		public Transform hand;
		public Transform example_shoulder;
		public Transform example_elbow;
		public Transform example_arm;
		public Transform example_hand;
	
		public bool isBMX;
		private float shoulder_offset_z = 0.09f;
		private float elbow_offset_z = 0.2f;
		private float arm_offset_z = 0.24f;
		private float hand_offset_z = 0.29f;
		/// <summary>
		/// BMX offsets are 0.16 for elbow and arm and 0.2 for hand, against 0.2, 0.24 and 0.29
		/// otherwise.
		/// </summary>
		private float BMX_elbow_offset_z = 0.16f;
		private float BMX_arm_offset_z = 0.16f;
		private float BMX_hand_offset_z = 0.2f;

		void Update () {
				setOffset (shoulder, example_shoulder, shoulder_offset_z);
				if (isBMX) {
						setOffset (elbow, example_elbow, BMX_elbow_offset_z);
						setOffset (arm, example_arm, BMX_arm_offset_z);
						setOffset (hand, example_hand, BMX_hand_offset_z);
				} else {
						setOffset (elbow, example_elbow, elbow_offset_z);
						setOffset (arm, example_arm, arm_offset_z);
						setOffset (hand, example_hand, hand_offset_z);
				}
		}

		/// <summary>
		/// Only position is set: owner takes target's x and y exactly and target's z plus offset,
		/// and its rotation is left alone.
		/// </summary>
		void setOffset (Transform owner, Transform target, float offset)
		{
				Vector3 temp = target.position;
				temp.z += offset;
				owner.position = temp;
		}
}
