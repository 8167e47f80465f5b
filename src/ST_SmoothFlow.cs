/*
 * Each frame, eases this object's position and rotation toward followTarget.
 */
using UnityEngine;

public class ST_SmoothFlow : MonoBehaviour {

	public Transform followTarget;

    void Update() {

		if(followTarget != null)  {
            // t is 10 × deltaTime, about 0.17 at 60 fps; Lerp clamps t at 1, so frames longer than
            // 0.1 s snap to the target.
            transform.position = Vector3.Lerp(transform.position, followTarget.transform.position, 10 * Time.deltaTime);
            transform.rotation = Quaternion.Lerp(transform.rotation, followTarget.rotation, 10 * Time.deltaTime);
		}
    }
}
