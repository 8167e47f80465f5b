/*
 * Forces the attached joint to break by setting its break force to zero.
 */
using UnityEngine;


public class JointBreakController : MonoBehaviour {

    public void Break()
    {
        Joint joint = GetComponent<Joint>();
        if (joint != null)
        {
            GetComponent<Joint>().breakForce = 0;
        }
    }
}
