/*
 * Base class for particle emitters that are set up and shown only when ActivateEmiision is called.
 */
using UnityEngine;

public abstract class SmartEmmiter : MonoBehaviour
{
    public abstract void ActivateEmiision();
}
