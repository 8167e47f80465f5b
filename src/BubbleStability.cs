/*
 * Each physics step, places this object at a fixed offset from Target's local position, and does
 * nothing while Target is unset.
 */
using UnityEngine;

public class BubbleStability : MonoBehaviour 
{
    public Transform Target;

    public float DistanceX;
    public float DistanceY;
    public float DistanceZ;
	
	private void FixedUpdate () 
	{
	    if (Target == null)
	    {
	        return;
	    }

        // Adds the offsets to Target's local coordinates and assigns the result as this object's
        // own local position, so both positions are read in their parents' spaces.
        var newPos = new Vector3(Target.localPosition.x + DistanceX, 
            Target.localPosition.y + DistanceY, 
            Target.localPosition.z + DistanceZ);

	    transform.localPosition = newPos;


	}
}
