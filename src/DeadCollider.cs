/*
 * Enables or disables the attached collider to match IsActiveOnDead whenever ActivateDeadCollider
 * is called.
 */
using UnityEngine;

public class DeadCollider : MonoBehaviour {

    public bool IsActiveOnDead;

    public void ActivateDeadCollider()
    {
        if (IsActiveOnDead)
        {
            collider.enabled = true;
        }
        else
        {
            collider.enabled = false;
        }

    }
}
