/*
 * Animates a number or a Vector3 by moving its own temporary game object with iTween and reading
 * the position back. Create makes the object. MoveTo tweens the x coordinate, and VectorTo and
 * VectorToS tween the whole position over a time or at a speed. Update sends the current x and
 * position to the subscribed callbacks every frame. OnTweenComplete runs from iTween's oncomplete
 * or from Stop: it sends the final value, raises CompleteAction and destroys the object.
 */
using UnityEngine;
using System;

public class SimpleTween : MonoBehaviour
{
	public delegate void TweenFunction(float val);
    public delegate void TweenVectorFunction(Vector3 val);
	public delegate void TweenCompleteFunction();

    /// <summary>
    /// The exact targets, sent on completion so listeners end on the target value rather than the
    /// last eased frame.
    /// </summary>
    float finalFloatValue;
    Vector3 finalVectorValue;

	public event Action<float> ValueChangeAction = delegate {};
    public event Action<Vector3> VectorChnageAction = delegate { };
    public event Action CompleteAction = delegate { };

	public static SimpleTween Create()
	{
		SimpleTween cmp = new GameObject("SimpleTween").AddComponent<SimpleTween>();
		return cmp;
	}

    void Update()
    {
        // Both events fire every frame whichever tween is running: float listeners get x and
        // vector listeners get the full position.
        ValueChangeAction(transform.position.x);
        VectorChnageAction(transform.position);
    }

	public void MoveTo(float fromValue, float toValue, float time, Action<float> func)
	{
		MoveTo(fromValue, toValue, time, func,iTween.EaseType.linear);
	}

	public void MoveTo(float fromValue, float toValue, float time, Action<float> func,iTween.EaseType ease)
	{
		// Only x is set; y and z keep their current values and are not tweened.
		Vector3 posn = transform.position;
		posn.x = fromValue;

		transform.position = posn;
		finalFloatValue = toValue;

		// iTween calls OnTweenComplete by name on this object, as named in the oncomplete
		// parameters.
		iTween.MoveTo(gameObject, iTween.Hash(
			"x", toValue,
			"time", time,
			"easeType", ease,
			"oncomplete", "OnTweenComplete",
			"oncompletetarget", gameObject
			));

		// Each call adds func once more, and nothing removes it before the object is destroyed.
		ValueChangeAction += func;
	}

    public void VectorTo(Vector3 fromValue, Vector3 toValue, float time, Action<Vector3> func)
    {
        VectorTo(fromValue, toValue, time, func, iTween.EaseType.linear);
    }

    public void VectorTo(Vector3 fromValue, Vector3 toValue, float time, Action<Vector3> func, iTween.EaseType ease)
    {
        transform.position = fromValue;
        finalVectorValue = toValue;

        iTween.MoveTo(gameObject, iTween.Hash(
            "position", toValue,
            "time", time,
            "easeType", ease,
            "oncomplete", "OnTweenComplete",
            "oncompletetarget", gameObject
            ));

        VectorChnageAction += func;
    }

    public void VectorToS(Vector3 fromValue, Vector3 toValue, float speed, Action<Vector3> func)
    {
        VectorToS(fromValue, toValue, speed, func, iTween.EaseType.linear);
    }

    public void VectorToS(Vector3 fromValue, Vector3 toValue, float speed, Action<Vector3> func, iTween.EaseType ease)
    {
        transform.position = fromValue;
        finalVectorValue = toValue;

        // speed is in units per second instead of a duration, so the tween's length depends on the
        // distance.
        iTween.MoveTo(gameObject, iTween.Hash(
            "position", toValue,
            "speed", speed,
            "easeType", ease,
            "oncomplete", "OnTweenComplete",
            "oncompletetarget", gameObject
            ));

        VectorChnageAction += func;
    }

	public void Stop()
	{
		// Stopping early reports the final value rather than the current one, and destroys the
		// object along with its iTween.
		OnTweenComplete();
	}

	void OnTweenComplete()
	{
        ValueChangeAction(finalFloatValue);
        VectorChnageAction(finalVectorValue);
        CompleteAction();

		Destroy(gameObject);
	}

}
