/*
 * Sets the game's time scale: 0 pauses, 1 plays, values between slow the game down. When
 * scalePhysicsStep is set (the race's own slow motion and its end), the physics step is scaled
 * with it, so physics keeps the same number of steps per real second; a pause leaves the step as
 * it is.
 */
using UnityEngine;

public static class TimeManager
{
	private const float DEFAULT_FIXED_DELTA_TIME = 0.02f;

	public static void SetTimeScale(float scale)
	{
		SetTimeScale(scale, false);
	}

	public static void SetTimeScale(float scale, bool scalePhysicsStep)
	{
		Time.timeScale = scale;
		if (scalePhysicsStep && scale > 0f)
		{
			Time.fixedDeltaTime = DEFAULT_FIXED_DELTA_TIME * scale;
		}
	}
}
