/*
 * Launches a bike upward when its wheels land on the pad. The first contact from an object on the
 * Wheels layer schedules a delayed upward push on both the wheel body and the pad's own rigidbody.
 * A recharge period then slowly lowers the top platform and re-arms the pad. On every physics step
 * the top platform is clamped between its starting height and 0.45 units above it.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class PumpController : MonoBehaviour 
{
	public GameObject topPlatform;
	public float delayTime = 0.02f;
	public float rechargeTime = 5f;
	public float pumpForce = 10000f;
	
	private const float UP_DIST = 0.45f;

	private bool bPumped = false;
	private bool bRecharging = false;

	private float startYPos = 0f;
	private float pumpTime = 0f;
	private float elapsedTime = 0f;

	void Awake()
	{
		startYPos = topPlatform.transform.position.y;
		// The pad stays fully frozen until a pump happens.
		rigidbody.constraints = RigidbodyConstraints.FreezePosition | RigidbodyConstraints.FreezeRotation;
	}

	void FixedUpdate()
	{
		if (bRecharging)
		{
			if (elapsedTime < rechargeTime)
			{
				elapsedTime += Time.fixedDeltaTime;

				// After one second of recharge the pad is frozen again, which ends the upward
				// travel the pump allowed.
				if (elapsedTime > 1f && rigidbody.constraints != (RigidbodyConstraints.FreezePosition | RigidbodyConstraints.FreezeRotation))
				{
					rigidbody.constraints = RigidbodyConstraints.FreezePosition | RigidbodyConstraints.FreezeRotation;
				}

				// The platform drops 0.005 units each physics step, and the clamp below stops it
				// at the starting height.
				topPlatform.transform.position = new Vector3(topPlatform.transform.position.x, topPlatform.transform.position.y - (0.005f), topPlatform.transform.position.z);
			}
			else
			{
				bPumped = false;
				bRecharging = false;
			}
		}

		topPlatform.transform.position = new Vector3(topPlatform.transform.position.x, Mathf.Clamp(topPlatform.transform.position.y, startYPos, startYPos + UP_DIST), topPlatform.transform.position.z);
	}

	void OnCollisionEnter(Collision collision)
	{
		// bPumped is set at once, before the delayed coroutine runs, so further wheel contacts
		// during the delay and the recharge are ignored.
		if(!bPumped && LayerMask.LayerToName(collision.collider.gameObject.layer) == "Wheels")
		{
			StartCoroutine(StartPump(collision));
			bPumped = true;
		}
	}

	private IEnumerator StartPump(Collision collision) 
	{
		yield return new WaitForSeconds(delayTime);

		if (collision.rigidbody != null)
		{
			collision.rigidbody.AddForce(Vector3.up * pumpForce);
		}

		// Only Y is unfrozen, so the added force moves the pad straight up.
		rigidbody.constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
		rigidbody.AddForce(Vector3.up * pumpForce);

		elapsedTime = 0f;
		pumpTime = Time.fixedTime;
		bRecharging = true;

		yield return null;
	}
}
