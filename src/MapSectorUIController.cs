using UnityEngine;
using System;

/// <summary>
/// Forwards pointer down and up events to the Action fields. They start as empty delegates, so
/// raising them with no subscriber does not throw.
/// </summary>
public class MapSectorUIController : MonoBehaviour
{
    public Action OnPointerDown = () => { };
    public Action OnPointerUp = () => { };

    public void PointerDown()
    {
        OnPointerDown();
    }

    public void PointerUp()
    {
        OnPointerUp();
    }
}
