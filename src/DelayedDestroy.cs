/*
 * Destroys its GameObject once the given number of seconds (game time) has passed.
 */
using UnityEngine;

public class DelayedDestroy : MonoBehaviour
{
	public void DestroyWithDelay(float seconds)
	{
		Invoke("DestroyNow", seconds);
	}

	private void DestroyNow()
	{
		Destroy(gameObject);
	}
}
