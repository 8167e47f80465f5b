/*
 * Wheel-slip particles: a grounded wheel that spins fast compared with the bike's speed gives off
 * more particles.
 */
using UnityEngine;

public class SlipEmitter : SmartEmmiter
{
    public BikeControl bike;
    public Wheel2D wheel;

    public override void ActivateEmiision()
    {
        // ActivateEmiision must run first, since it takes the wheel from the parent's
        // WheelEmiterPosition and the bike from the game controller.
        wheel = transform.parent.GetComponent<WheelEmiterPosition>().wheel;
        bike = Singletone<GamePlayController>.Instance.Bike;
        gameObject.SetActive(true);    
    }

    void FixedUpdate()
    {
        float emRate = 0f;

        // Wheels in the air or turning slower than 10 give no particles.
        if (!wheel.IsGrounded || Mathf.Abs(wheel.angularSpeed) < 10)
        {
            emRate = 0f;
        }
        else
        {
            // Example: angular speed 300 at bike speed 10 gives a ratio of 30, minus 20 is a rate
            // of 10; the result is kept within 0 to 100.
            emRate = Mathf.Abs(wheel.angularSpeed / bike.speed);
            emRate = Mathf.Clamp(emRate - 20, 0, 100);
        }
        particleSystem.emissionRate = emRate;
    }
}
