/*
 * Drives the rider's physics. Start stores the normal mass and gives every child collider a
 * bouncy, low-friction material. BendDown swaps in a given mass and arms a jump; Jump then
 * restores the stored mass and runs SoftJump, which pushes the body upward for a short time.
 * FallDown breaks the chain joints and turns on leg collisions.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Rider : MonoBehaviour 
{

	private bool _IsFalledDown;

	public Rigidbody RigidBody;

    private bool isBend;
    private float MassBeforeJump;
    private bool isJumped;

    public bool IsFalledDown
	{
		get { return _IsFalledDown; }
	}

    public bool IsHelmetProtected
    {
        get
        {
            return Singletone<PlayerData>.Instance.IsRiderProtectedByHelmet;
        }
        set
        {
            Singletone<PlayerData>.Instance.IsRiderProtectedByHelmet = value;
        }
    }

    // Use this for initialization
    void Start()
    {
        // Read before any BendDown, so this is the mass Jump restores.
        MassBeforeJump = RigidBody.mass;

        PhysicMaterial physicMaterial = new PhysicMaterial("Rider Material");
        physicMaterial.frictionCombine = PhysicMaterialCombine.Minimum;
        physicMaterial.dynamicFriction = 0.1f;
        physicMaterial.bounceCombine = PhysicMaterialCombine.Maximum;
        physicMaterial.bounciness = 0.75f;

        // The same material object is assigned to every child collider.
        Collider[] colliders = gameObject.GetComponentsInChildren<Collider>();
        foreach (var collider in colliders)
        {
            collider.material = physicMaterial;
        }
    }

	public void BendDown(float mass)
	{
        isBend = true;
        RigidBody.mass = mass;
	}

	public void FallDown()
	{
		_IsFalledDown = true;
		//Chain Joint
		JointBreakController[] chainJoints = gameObject.GetComponentsInChildren<JointBreakController>();
		foreach (var joint in chainJoints)
		{
			joint.Break();
		}

		//Legs Collision
		LegsCharacterCollider[] legCollider = gameObject.GetComponentsInChildren<LegsCharacterCollider>();
		foreach (var col in legCollider)
		{
			col.ActivateCollision();
		}
	}

    public void Jump(float str)
    {
        // A jump needs a prior BendDown and no jump already in progress; otherwise the call does
        // nothing.
        if (isBend && !isJumped)
        {
            isBend = false;
            isJumped = true;
            RigidBody.mass = MassBeforeJump;
            StartCoroutine(SoftJump(RigidBody, str, 0.2f, 0.4f));
        }
    }

    IEnumerator SoftJump(Rigidbody target, float k, float StartTime, float EndTime)
    {
        float time_local = StartTime;
        
        // Runs for EndTime - StartTime = 0.2 s of frames and adds k each frame. The total lift
        // therefore grows with frame rate: about 12k at 60 fps.
        while (time_local < EndTime)
        {
            target.velocity += Vector3.up * k;
            time_local += Time.deltaTime;
            yield return null;
        }
        isJumped = false;
    }
}
