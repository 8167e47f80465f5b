/*
 * Records the start position and rotation of each Rigidbody found in the scene, except objects
 * tagged "Roller", and puts them back when GamePlayController raises its restart action.
 * RegisterPhysicsStates must run before a restart can restore anything, because it fills the state
 * table and subscribes the reset handler. It also attaches CollisionForVibro to each recorded
 * object. Objects passed to RemoveObject are no longer restored, and objects destroyed after
 * registration are skipped.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelPhysicsController : Singletone<LevelPhysicsController>
{
    public event System.Action OnPhysicsRegistrationComplete = () => { };
    public event System.Action OnPhysicsRestoreComplete = () => { };
	
	public void RegisterPhysicsStates()
	{
		Singletone<GamePlayController>.Instance.OnRestartAction += ResetPhysicsStates;
				
		var foundRigidbodies = FindObjectsOfType<Rigidbody>();
		foreach (var foundRigidbody in foundRigidbodies)
		{
			if(foundRigidbody.gameObject.tag == "Roller")
				continue;

			foundRigidbody.gameObject.AddComponent<CollisionForVibro>();
			_objectsStates.Add(foundRigidbody.gameObject, new PhysicsStateBundle(foundRigidbody.transform.position,
			                                                                     foundRigidbody.transform.rotation));
		}
		
		OnPhysicsRegistrationComplete();
	}

    public void SetGravity(float grav)
    {
        // Gravity acts only along Y, so a grav of -9.81 gives ordinary downward gravity and a
        // positive value pulls objects upward.
        Physics.gravity = new Vector3(0, grav, 0);
    }

	public void RemoveObject(GameObject objectToRemove)
	{
		if(_objectsStates.ContainsKey(objectToRemove))
		{
			_objectsStates.Remove(objectToRemove);
		}
	}
	
	/// <summary>
	/// Sets the pose first and then zeroes linear and angular velocity, so a restored body does not
	/// keep its motion from before the restart. The null check relies on Unity's destroyed-object
	/// comparison to skip bodies destroyed since registration.
	/// </summary>
	void ResetPhysicsStates()
	{
		foreach (var obj in _objectsStates.Keys)
		{
			if (obj == null)
				continue;

			obj.transform.position = _objectsStates[obj].startPosition;
			obj.transform.rotation = _objectsStates[obj].startRotation;
			obj.rigidbody.velocity = Vector3.zero;
			obj.rigidbody.angularVelocity = Vector3.zero;
		}

		OnPhysicsRestoreComplete();
	}

    protected void OnDestroy()
    {
        if (Singletone<GamePlayController>.HasInstance)
            Singletone<GamePlayController>.Instance.OnRestartAction -= ResetPhysicsStates;
    }

    private struct PhysicsStateBundle
    {
        public Quaternion startRotation;
        public Vector3 startPosition;

        public PhysicsStateBundle(Vector3 position, Quaternion rotation)
        {
            startRotation = rotation;
            startPosition = position;
        }
    }

    private Dictionary<GameObject, PhysicsStateBundle> _objectsStates = new Dictionary<GameObject, PhysicsStateBundle>();
}
