/*
 * Sinks this object slowly while drowning is active, at 0.07 units per second, until it is 0.1
 * units from its start. Deactivating stops the sinking without raising it again.
 */
using UnityEngine;

public class SandCollider : MonoBehaviour
{
    private bool IsDrown;
    private Vector3 startPoint;

    void Start()
    {
        startPoint = transform.position;
    }

    public void ActivateDrow()
    {
        IsDrown = true;
    }

    public void DeactivateDrow()
    {
        IsDrown = false;
    }

    void FixedUpdate()
    {
        if (IsDrown)
        {
            float dist = Vector3.Distance(startPoint, transform.position);
            if (dist < 0.1)
            {
                // Translate defaults to Space.Self here, so the world up vector is applied along
                // local axes; for an object with no rotation this is straight down.
                transform.Translate(transform.up * -0.07f * Time.deltaTime);
            }
        }
    }
}
