/*
 * Marks an attachment spot on a rider and the kind of item it accepts.
 */
using UnityEngine;

public class CustomizationPoint : MonoBehaviour
{    
    public CustomizationPointType pointType;

    public void Clear()
    {
        foreach (Transform child in transform)
        {
            Destroy(child.gameObject);
        }
    }
}
