/*
 * Scrolls this renderer's main texture each frame by scrollSpeedX and scrollSpeedY per second.
 */
using UnityEngine;

public class UVAnimation : MonoBehaviour
{
    private float offsetX;
    private float offsetY;
    
    public float scrollSpeedX = 0.1f;
    public float scrollSpeedY = 0.1f;

    void Update()
    {
        offsetX += scrollSpeedX * Time.deltaTime;
        offsetY += scrollSpeedY * Time.deltaTime;
        // Reading renderer.material gives this renderer its own copy of the material, so other
        // objects sharing it do not scroll.
        renderer.material.mainTextureOffset = new Vector2 (offsetX, offsetY);
    }
}
