/*
 * Base class for trigger points along the track. Start shapes the box collider into a thin
 * vertical slab. The first trigger entry that finds the player's bike within 3 units along X fires
 * the point once. It sets activated, plays any attached animation, calls the subclass's
 * PointTrigered, and then raises OnPointTriggered.
 */
using System;
using UnityEngine;

public abstract class BasePointTriger : MonoBehaviour
{
	private bool activated;

	/// <summary>
	/// Starts as an empty delegate, so it can be invoked with no null check.
	/// </summary>
	private Action<BasePointTriger> pointTriggered = delegate
	{
	};

	public event Action<BasePointTriger> OnPointTriggered
	{
		add
		{
			this.pointTriggered = (Action<BasePointTriger>)Delegate.Combine(this.pointTriggered, value);
		}
		remove
		{
			this.pointTriggered = (Action<BasePointTriger>)Delegate.Remove(this.pointTriggered, value);
		}
	}

	private void Start()
	{
		this.InitCollider();
	}

	private void OnTriggerEnter()
	{
		// The latch makes each point fire at most once per instance.
		if (this.activated)
		{
			return;
		}
		Player currentPlayer = Singletone<GamePlayController>.Instance.CurrentPlayer;
		if (currentPlayer == null)
		{
			return;
		}
		Vector3 position = currentPlayer.bike.transform.position;
		// Any collider entering the trigger counts, but the bike itself must be near. For example,
		// a bike at x 101.5 and a point at x 100 are 1.5 apart, so the point fires.
		if (Mathf.Abs(position.x - base.transform.position.x) < 3f)
		{
			this.activated = true;
			if (base.animation != null)
			{
				base.animation.Play();
			}
			this.PointTrigered();
			this.pointTriggered(this);
		}
	}

	protected virtual void InitCollider()
	{
		(base.collider as BoxCollider).size = new Vector3(0.1f, 10f, 10f);
	}

	protected abstract void PointTrigered();
}
