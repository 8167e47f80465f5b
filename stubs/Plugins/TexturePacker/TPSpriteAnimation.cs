// Stand-in for the TexturePacker-style sprite animation component: holds no frames and plays nothing.
using UnityEngine;

public class TPSpriteAnimation : MonoBehaviour
{
}
