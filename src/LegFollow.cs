/*
 * Each frame, places the hip, shin, knee and foot bones at their example bones' world positions
 * moved along world z, by 0.13 for hip and foot and 0.14 for shin and knee.
 */
using UnityEngine;

public class LegFollow : MonoBehaviour {

	public Transform  hip ;
	public Transform  shin ;
	public Transform  knee ;
	public Transform  foot ;
	public Transform example_hip ;
	public Transform example_shin ;
	public Transform example_knee ;
	public Transform example_foot ;

	private float hip_offset_z = 0.13f;
	private float knee_offset_z = 0.14f;
	private float shin_offset_z = 0.14f;
	private float foot_offset_z = 0.13f;
	
	void Update () {
		setOffset(hip, example_hip, hip_offset_z);
		setOffset(shin, example_shin, shin_offset_z);
		setOffset(knee, example_knee, knee_offset_z);
		setOffset(foot, example_foot, foot_offset_z);
	}

	/// <summary>
	/// Example: target at z 2.0 with the hip offset places owner at z 2.13; x and y are copied and
	/// rotation is untouched.
	/// </summary>
	void setOffset(Transform owner, Transform target, float offset){
		Vector3 temp = target.position;
		temp.z += offset;
		owner.position=temp;
	}
}
