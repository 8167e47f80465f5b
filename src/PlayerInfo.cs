/*
 * Base component of a rider-and-bike that is not driven by the local player (GhostPlayer).
 */
using UnityEngine;

public class PlayerInfo : MonoBehaviour
{
}
