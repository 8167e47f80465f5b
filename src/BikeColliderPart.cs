/*
 * Empty marker component that BikeCollidersManager adds to every collider under a bike.
 */
using UnityEngine;

public class BikeColliderPart : MonoBehaviour
{
}
