/*
 * Scrolls the renderer's material texture by uvAnimationRate per second (a moving roller belt).
 */
using UnityEngine;

public class AnimateMaterial : MonoBehaviour
{
	public Vector2 uvAnimationRate;

	private Vector2 uvOffset = Vector2.zero;

	void LateUpdate()
	{
		uvOffset += uvAnimationRate * Time.deltaTime;
		renderer.material.mainTextureOffset = uvOffset;
	}
}
