/*
 * Tracks which objects are inside a trigger collider, turning slow motion on when the first one
 * enters and off when none remain. DeactivateSlowMotion can also be called from outside. It clears
 * the list and raises OnSlowMotionDeactivated, but only if slow motion was on.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


public class SlowMotionBoxTriger : MonoBehaviour
{
	private bool _IsSlowMoutionActive;
	private List<GameObject> TrigeredObjects = new List<GameObject>();

	public event Action OnSlowMotionDeactivated = delegate { };

	void OnTriggerEnter(Collider other)
	{
		// Each object is counted once, so repeated enters from the same object add nothing.
		if (!TrigeredObjects.Contains(other.collider.gameObject))
		{
			TrigeredObjects.Add(other.collider.gameObject);
			ActivateSlowMotion();
		}
	}

	void OnTriggerExit(Collider other)
	{
		if (TrigeredObjects.Contains(other.collider.gameObject))
			TrigeredObjects.Remove(other.collider.gameObject);

		// Checked on every exit, even for an object that was never listed; if slow motion is
		// already off, DeactivateSlowMotion does nothing.
		if (TrigeredObjects.Count == 0)
		{
			DeactivateSlowMotion();
		}

	}

	public bool IsSlowMoutionActive
	{
		get
		{
			return _IsSlowMoutionActive;
		}
	}

	public void DeactivateSlowMotion()
	{
		if (_IsSlowMoutionActive)
		{
			Debug.Log("SlowMotionBoxTriger::DeactivateSlowMotion");
			_IsSlowMoutionActive = false;
			// Clearing lets objects still inside count again on their next enter.
			TrigeredObjects.Clear();
			OnSlowMotionDeactivated();
		}
	}

	void ActivateSlowMotion()
	{
		if (!_IsSlowMoutionActive)
		{
			Debug.Log("SlowMotionBoxTriger::ActivateSlowMotion");
			_IsSlowMoutionActive = true;
		}
	}



}
