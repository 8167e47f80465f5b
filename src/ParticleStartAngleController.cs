/*
 * On Awake, copies this object's Z rotation, negated and in radians, into the start rotation of
 * each listed particle system; 90 degrees becomes about -1.57.
 */
using UnityEngine;

using System.Collections.Generic;

public class ParticleStartAngleController : MonoBehaviour {


    public List<ParticleSystem> ParticlesList = new List<ParticleSystem>();

    private float Angle;

    void Awake()
    {
        Angle = -transform.rotation.eulerAngles.z * Mathf.Deg2Rad;
        foreach (var item in ParticlesList)
        {
            item.startRotation = Angle;
        }
    }
}
