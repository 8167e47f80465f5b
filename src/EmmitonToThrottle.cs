/*
 * Drives this particle system's emission rate from the current bike's throttle. Example:
 * DefaultMmition 5, throttle 0.5 and multiplier 10 give a rate of 10.
 */
using UnityEngine;

public class EmmitonToThrottle : MonoBehaviour
{
    public float DefaultMmition;
    private ParticleSystem sys;
    public float ThrottleMultiplayer = 10f;

    void Start()
    {
        sys = particleSystem;
    }

    void Update()
    {
        // Frames with no game controller or no player are skipped, and the last rate stays in
        // place.
        if (Singletone<GamePlayController>.HasInstance && Singletone<GamePlayController>.Instance.CurrentPlayer != null)
            sys.emissionRate = DefaultMmition + Singletone<GamePlayController>.Instance.Bike.throttle * ThrottleMultiplayer;
    }
}
