/*
 * Drives a physics wheel: it applies engine torque about Z to its own rigidbody, can be locked or
 * released, and exposes grip, mass, size and suspension measurements. It finds its Suspension2D
 * through the rigidbody its ConfigurableJoint connects to. Rigidbody, collider, joint, material
 * and suspension are each looked up on first access and then cached. Collision callbacks keep the
 * grounded flag, and Awake pushes the serialized grip into the collider's physic material.
 */
using UnityEngine;

[System.Serializable]
public class Wheel2D : MonoBehaviour {

    private PhysicMaterial _wheelMaterial;
    private Rigidbody _physics;
    private bool _IsOnBreak;
    private Collider _wheelCollider;
    public bool IsHiddenInEdiitor;

    private Suspension2D _suspension;

    public bool IsConnectedToEngine = true;
    public float TorqueCoefficient =1;

    public float grip =0.4f;

    private ConfigurableJoint _wheelJoint;
    private bool _IsGrounded;

    void Awake()
    {
        suspension.UpdateLimitRenderer();
        // Routing grip through the property writes it into the collider's material at startup.
        WheelGrip = grip;
    }


    public void SetTorgue(float torque)
    {
        // Wheels that are locked or not connected to the engine receive no torque.
        if (IsConnectedToEngine && !IsOnBreak)
            physics.AddTorque(Vector3.back*torque);
    }

    public void Lock()
    {
        // Freezing every rotation axis stops the wheel turning; Release frees Z rotation again.
        physics.constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
        _IsOnBreak = true;
    }
    public void Release()
    {
        physics.constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
        _IsOnBreak = false;
    }

    
    /// <summary>
    /// Pseudonym for gameObject.name
    /// </summary>
    /// <param name="wheelName"></param>
    public void SetName(string wheelName)
    {
        if (!name.Equals(wheelName))
            name = wheelName;
        suspension.SetName(wheelName);
    }

    /// <summary>
    /// Removes the wheel.
    /// </summary>
    public void Remove()
    {
        GameObject.Destroy(suspension.gameObject);
    }
    public void RemoveInEditor()
    {
        GameObject.DestroyImmediate(suspension.limitRenderer.gameObject);
        GameObject.DestroyImmediate(suspension.gameObject);
    }

    #region Properties

    public Vector3 pos
    {
        get {return suspension.transform.localPosition;}
        set { suspension.transform.localPosition = value;}
    }
   
    public float WheelGrip
    {
        get { return grip; }
        set
        {
            grip = value;
            // Maximum combine means the higher of the wheel's and the ground's friction applies.
            wheelMaterial.frictionCombine = PhysicMaterialCombine.Maximum;
            wheelMaterial.dynamicFriction =grip;
            wheelCollider.material = wheelMaterial;
        }
    }

    public float mass
    {
        get { return physics.mass; }
        set { physics.mass = value; }
    }

    public float size
    {
        get {return suspension.transform.localScale.x;}
        // Scales the suspension uniformly on all three axes.
        set {   suspension.transform.localScale = Vector3.one * value;
        }
    }

    public PhysicMaterial wheelMaterial
    {
        get
        {
            if (_wheelMaterial == null)
            {
                // An existing collider material is reused; otherwise a new one is created and
                // assigned.
                if (wheelCollider.material != null)
                {
                    _wheelMaterial = wheelCollider.material;
                }
                else
                {
                    _wheelMaterial = new PhysicMaterial();
                    wheelCollider.material = _wheelMaterial;
                }
            }
            return _wheelMaterial;
        }
    }

    public Suspension2D suspension
    {
        get
        {
            if (_suspension == null)
            {
                // The joint's connected body must carry a Suspension2D.
                _suspension = wheelJoint.connectedBody.gameObject.GetComponent<Suspension2D>();
            }
            return _suspension;
        }
    }

    public Rigidbody physics
    {
        get {
            if (_physics == null)
                _physics = gameObject.GetComponent<Rigidbody>();
            return _physics;
        }
    }

    public ConfigurableJoint wheelJoint
    {
        get {
            if(_wheelJoint ==null)
                _wheelJoint = GetComponent<ConfigurableJoint>();
            return _wheelJoint;
        }
    }

    public Vector3 suspensionRotation
    {
        get { return suspension.transform.eulerAngles; }
        set { suspension.transform.rotation = Quaternion.Euler(value.x,value.y, value.z); }
    }

    public float angularSpeed
    {
        // Spin about Z in radians per second; the vehicle scales this to get engine RPM.
        get { return physics.angularVelocity.z; }
    }	

    public Collider wheelCollider
    {
        get {
            if(_wheelCollider ==null)
                _wheelCollider = gameObject.transform.GetComponentInChildren<SphereCollider>();
            return _wheelCollider;
        }
    }

    public float suspensionCompressionDistance
    {
        // The stroke, reduced by the distance from the suspension to its limit marker.
        get { return suspension.Stroke - Vector3.Distance(suspension.transform.position, suspension.limitRenderer.position); }
    }

    public int suspensionCompressionPercentage
    {
        get {
            // Example: a compression of 0.3 with Limit 0.5 gives 0.3 * 100 / 1.0 = 30%. The result
            // is rounded up and kept between 0 and 100.
            var v = suspensionCompressionDistance*100 / (suspension.Limit * 2);
            return Mathf.Clamp(Mathf.CeilToInt(v),0,100);
        }
    }

    public bool IsOnBreak
    {
        get { return _IsOnBreak; }
    }
    public bool IsGrounded
    {
        get { return _IsGrounded; }
    }

    #endregion

    /// <summary>
    /// Any collision contact counts as ground contact.
    /// </summary>
    void OnCollisionEnter()
    {
        _IsGrounded = true;
    }
    void OnCollisionStay()
    {
        _IsGrounded = true;
    }
    void OnCollisionExit()
    {
        // Any contact ending clears the flag until the next enter or stay callback sets it again.
        _IsGrounded = false;
    }
}
