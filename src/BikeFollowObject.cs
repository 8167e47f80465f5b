/*
 * On every physics step, moves this object to the current player's bike plus offset, or to the
 * rider's head once the game reports death.
 */
using UnityEngine;

public class BikeFollowObject : MonoBehaviour
{
	public Vector3 offset;

	private Player player;

	private Vector3 pos;

	private void Awake()
	{
		// Subscribed in Awake, so nothing moves until the first bike spawn sets player.
		Singletone<GamePlayController>.Instance.OnSpawnBike += this.HandleOnSpawnBike;
	}

	private void FixedUpdate()
	{
		if (this.player == null)
		{
			return;
		}
		if (!Singletone<GamePlayController>.Instance.IsDead)
		{
			this.pos = this.player.bike.transform.position;
		}
		else
		{
			this.pos = this.player.rider.GetComponentInChildren<HeadController>().transform.position;
		}
		this.pos = this.pos + this.offset;
		base.transform.position = this.pos;
	}

	private void HandleOnSpawnBike()
	{
		this.player = Singletone<GamePlayController>.Instance.CurrentPlayer;
	}
}
