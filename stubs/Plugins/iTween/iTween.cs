// Stand-in for the iTween library: MoveTo moves the target's position linearly over the given time in Update, then sends its oncomplete message.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		linear
	}

	private Vector3 _from;
	private Vector3 _to;
	private float _time;
	private float _elapsed;
	private string _onComplete;
	private GameObject _onCompleteTarget;

	/// <summary>
	/// Pairs the arguments into a table: name, value, name, value...
	/// </summary>
	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			hash[args[i]] = args[i + 1];
		}
		return hash;
	}

	/// <summary>
	/// Moves the target to "position" (or its x to "x") in "time" seconds, or at "speed" units a
	/// second, then sends "oncomplete" to "oncompletetarget" (the target when none is given).
	/// </summary>
	public static void MoveTo(GameObject target, Hashtable args)
	{
		iTween tween = target.AddComponent<iTween>();
		tween._from = target.transform.position;
		tween._to = args.Contains("position") ? (Vector3)args["position"] : tween._from;
		if (args.Contains("x"))
		{
			tween._to.x = Convert.ToSingle(args["x"]);
		}

		if (args.Contains("time"))
		{
			tween._time = Convert.ToSingle(args["time"]);
		}
		else if (args.Contains("speed"))
		{
			tween._time = Vector3.Distance(tween._from, tween._to) / Convert.ToSingle(args["speed"]);
		}

		tween._onComplete = args["oncomplete"] as string;
		tween._onCompleteTarget = args.Contains("oncompletetarget") ? (GameObject)args["oncompletetarget"] : target;
	}

	void Update()
	{
		_elapsed += Time.deltaTime;
		float t = _time > 0 ? Mathf.Clamp01(_elapsed / _time) : 1f;
		transform.position = Vector3.Lerp(_from, _to, t);

		if (t >= 1f)
		{
			Destroy(this);
			if (_onComplete != null)
			{
				_onCompleteTarget.SendMessage(_onComplete);
			}
		}
	}
}
