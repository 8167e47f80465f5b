/*
 * Each frame, snaps this object to the target's position, raised 0.07 on y and shifted 0.03 on x.
 */
using UnityEngine;

public class BodyFollow : MonoBehaviour
{
	public Transform target;
	private Vector3 temp;
	private float offset = .07f;

	void Update()
	{
		temp = target.transform.position;
		temp.y += offset;
		temp.x += 0.03f;
		transform.position = temp;
	}
}
