/*
 * Once ActivateEmission is called, lowers this particle system's emission rate by Speed per
 * second, from the given rate or the current one, and then destroys the whole GameObject. Example:
 * from a rate of 5 at 0.1 per second, it lasts 50 seconds.
 */
using UnityEngine;

public class ParticleEmmisionKiller : MonoBehaviour
{
    private float StartEmission;
    private bool IsActiveKiller;
    public float Speed = 0.1f ;

    public void ActivateEmission()
    {
        ActivateEmission(particleSystem.emissionRate);
    }

    public void ActivateEmission(float val)
    {
        IsActiveKiller = true;
        // Turns emission on even if it was off, so the fade is visible.
        particleSystem.enableEmission = true;
        StartEmission = val;
    }

    void Update()
    {
        if (!IsActiveKiller) return;
        
        StartEmission -= Speed*Time.deltaTime;
        particleSystem.emissionRate = StartEmission;
        
        if (StartEmission <= 0)
            Destroy(gameObject);
    }
}
