/*
 * While throttle is above 0.8 in either direction, spins this rigidbody at mod times the target
 * wheel's angular velocity, and stops its spin otherwise. Kinematic bodies are left alone.
 */
using UnityEngine;

public class RotationC : MonoBehaviour
{
    public BikeControl bike;
    public Wheel2D rtarget;
    public float mod = 2;

    void Awake()
    {
        // Raises Unity's default angular speed cap so the multiplied spin is not clipped.
        rigidbody.maxAngularVelocity = 50;
    }
    
    void FixedUpdate()
    {
        if (!rigidbody.isKinematic)
        {
            if (bike.throttle > 0.8f || bike.throttle < -0.8f)
            {
                rigidbody.angularVelocity = (rtarget.rigidbody.angularVelocity) * mod;
            }
            else
            {
                rigidbody.angularVelocity = Vector3.zero;
            }
        }
    }
}
