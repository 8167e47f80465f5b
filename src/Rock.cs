/*
 * Trap that launches a hidden rock when something enters this trigger. Awake reshapes the trigger
 * box, detaches the rock, records its starting pose, then hides and freezes it. An entry reveals
 * the rock, turns on its physics and pushes it along its forward axis. The rock is removed from
 * the level physics controller's tracking, and each physics restore puts it back, hidden and at
 * rest, in its starting pose.
 */
using UnityEngine;

public class Rock : MonoBehaviour {
	public Rigidbody rock;
	
	public float impulse = 20;
    private Vector3 initialPos;
	private Quaternion initialRotation;

    void Awake()
    {
        (base.collider as BoxCollider).size = new Vector3(0.1f, 10, 10);
        // Detached, so the recorded pose is in world space and the rock no longer moves with this
        // trigger.
        rock.transform.parent = null;
        initialPos = rock.transform.position;
        initialRotation = rock.transform.rotation;
        Reset();
        Singletone<LevelPhysicsController>.Instance.OnPhysicsRestoreComplete += OnPhysicsRestoreComplete;
        Singletone<LevelPhysicsController>.Instance.OnPhysicsRegistrationComplete += OnPhysicsRegistrationComplete;
    }

	void OnTriggerEnter(Collider other){
	    rock.GetComponent<MeshRenderer>().enabled=true;
		rock.rigidbody.isKinematic = false;
		rock.collider.enabled=true;
		
		// For the bike with id "tenderlove" the impulse becomes 160 and keeps that value for later
		// entries too.
		if(Singletone<PlayerData>.Instance.CurrentBikeId=="tenderlove")
		{
			impulse = 160;
		}
		if(impulse<1)
			impulse=1;
		
		// AddForce uses its default force mode, so the rock's mass scales the effect of this
		// single push.
		rock.AddForce (rock.transform.forward* impulse);
	}

    public void Reset()
    {
        rock.rigidbody.isKinematic = true;
        rock.collider.enabled = false;
        rock.GetComponent<MeshRenderer>().enabled = false;
        // Also hides this trigger's own mesh.
        GetComponent<MeshRenderer>().enabled = false;
        rock.transform.position = initialPos;
        rock.transform.rotation = initialRotation;
    }

    void OnPhysicsRegistrationComplete()
    {
        Singletone<LevelPhysicsController>.Instance.OnPhysicsRegistrationComplete -= OnPhysicsRegistrationComplete;
        Singletone<LevelPhysicsController>.Instance.RemoveObject(rock.gameObject);
    }

    void OnPhysicsRestoreComplete()
    {
        Reset();
    }

}
