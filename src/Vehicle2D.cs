using UnityEngine;
using System.Collections.Generic;
using UnionAssets.FLE;

[RequireComponent(typeof(Rigidbody))]
[System.Serializable]
public class Vehicle2D : EventDispatcher
{

    #region variables

    public const string GEAR_SWITHC = "gear_swithc";
    /// <summary>
    /// Center of mass reference point.
    /// </summary>
    public Transform COM;
    private Rigidbody _physics;
    
    public float tiltPower;
    
	public float torque;
    
	public V2DEngineMode engineMode = V2DEngineMode.EASY;
	public TextAsset V2DTemplateData;
	
	
	#region Limittations
    //! Settings chassis max speed value
    public float maxSpeed = 13;
    //! Wheel rotation angular speed limitation
    public float maxWheelsRotationSpeed = 40;
    //! Max angular speed limit for rigidBody
    public float maxAngularVelocity = 2;

    public float SpeedValueModifayer = 10f;

	#endregion
	
	protected float _currentTorgue = 0;
	/// <summary>
	/// Chassis gross Speed
	/// </summary>
	private float _speed;
	/// <summary>
	/// Engine consists of 
	/// 
	/// <list type="bullet">
	/// <item>
	/// <description>Value of RMP - engine rotation per minute</description>
	/// </item>
	/// <item>
	/// <description>Gearbox</description>
	/// </item>
	/// <item>
	/// <description>And of course Template contents engineering specifications </description>
	/// </item>
	/// </list>
	/// </summary>
	protected float _power = 0;
	
	
	protected Vehicle2DParts _parts;
	protected Rigidbody[] rigidbodys;
	private Transform _serviceTransfrom;

    private Vehicle2DModelStats _modelStats;

	/// <summary>
	/// Vehicle contauns template creted from .v2d file.
	/// This file cracteise engine chaeracteristic witch you can see on any car.
	/// </summary>
	[SerializeField]
	public V2DTemplate template;
	private int _currentGear= 0;
	private int _currentRMP;

	#endregion
#region MonoBehavior
	
	/// <summary>
	/// Awake this instance.
	/// </summary>
    public virtual void Awake()
    {
    }

	/// <summary>
	/// Start this instance.
	/// </summary>
    public virtual void Start()
    {
		List<Rigidbody> rgs = new List<Rigidbody>();
		rigidbodys = transform.GetComponentsInChildren<Rigidbody>();
		foreach (var r in rigidbodys)
		{
			if(!r.isKinematic)
				rgs.Add(r);
		}
		rigidbodys = rgs.ToArray();
		ApplayLimitations();

		if(engineMode ==V2DEngineMode.ADVANCED)
		{
			template.UpdateTemplateData(V2DTemplateData);
			_currentGear =1;
		}
    }
    
    public virtual void FixedUpdate()
    {
        // Apply torgue to every vehicle wheel.
        foreach (var wheel in parts.wheels)
        {
            wheel.SetTorgue(_currentTorgue);
        }

        // Getting speed from chassis rigidBody
        _speed = rigidbody.velocity.x;
    }

	public virtual void SetTorque(float power)
	{
		_power = power;
		
		// Easy way - only switching targed torque.
		if(engineMode == V2DEngineMode.EASY)
		{
			_currentTorgue = power * torque; //Easy engine mode. 
		}
		else
		{
			_currentRMP = Mathf.Clamp(_currentRMP,1000,template.MaxRPM);
			
			// If no any gass in engine just turn it down
			if(power == 0 && speed > 0)
			{
				_currentTorgue = -2;
			}
			else
			{
				float torgueOnRearWheels = template.GetDriveForGear(_currentRMP, _currentGear);

				//300 Is a magick const for convettion Torgue form HP to Unity coordinats
				//Wo have to divide on 300 to get correcpond torgue
				_currentTorgue =  torgueOnRearWheels/300 * power;
			}
			
			// Find wheel with bigest torgue coefficient
			Wheel2D mainWheel = parts.wheels[0];
			float maxCoefficient = 0;
			foreach (Wheel2D w in parts.wheels)
			{
				// don't take bigger static value, 
				// with tis code you can expencaly simulate 4wd drive or case like 2 enignes engine
				if(w.TorqueCoefficient > maxCoefficient)
				{
					maxCoefficient = w.TorqueCoefficient;
					mainWheel = w;
				}
			}
			// Adjust wheels speed with chassis speed
			float speedForRMPCount =mainWheel.angularSpeed * 1.5f;

			_currentRMP = Mathf.FloorToInt((speedForRMPCount * template.gears[_currentGear-1] * template.FinalDrive * 60) / (2*Mathf.PI));
			_currentRMP = Mathf.Abs(_currentRMP);
			
			foreach (var w in parts.wheels)// Change speed limitation
			{
				w.physics.maxAngularVelocity = template.MaxRPM*2*Mathf.PI/(template.gears[_currentGear - 1] * template.FinalDrive * 60);
				w.physics.maxAngularVelocity = w.physics.maxAngularVelocity / 1.5f;
			}

			_currentRMP = Mathf.Clamp(_currentRMP,1000,template.MaxRPM);

			if(_currentRMP < 2000 && _currentGear!=1)
			{
				_currentGear--;
				dispatch(GEAR_SWITHC);
			}
			else if(_currentRMP <3000 && _currentGear!=1 && power ==0)
			{
				_currentGear--;
				dispatch(GEAR_SWITHC);
			}
			else if(_currentRMP > template.horsepower.RPM + 1000 && mainWheel.IsGrounded)
			{
				if(_currentGear==template.gears.Length)
					return;
				_currentGear++;	
				dispatch(GEAR_SWITHC);
			}
		}
	}

	/// <summary>
	/// Sets Tilt! Tilt!
	/// Cool funny part for hording vehicle
	/// </summary>
	/// <param name="power">Power.</param> value -1 ... 1 silly
	public void SetTilt(float power)
	{
		rigidbody.AddTorque(Vector3.back*tiltPower*power);
	}
	/// <summary>
	/// Calms the speed more features in https://docs.unity3d.com/Documentation/ScriptReference/Vector3.ClampMagnitude.html
	/// </summary>
	/// <param name="val">Value.</param>
	public void CalmSpeed(float val)
	{
		foreach (Rigidbody rb in rigidbodys)
		{
			rb.velocity = Vector3.ClampMagnitude(rb.velocity, val);
		}
	}
	/// <summary>
	/// Calms the speed more features in https://docs.unity3d.com/Documentation/ScriptReference/Vector3.ClampMagnitude.html
	/// </summary>
	public void CalmSpeed()
	{
		foreach (Rigidbody rb in rigidbodys)
		{
			rb.velocity = Vector3.ClampMagnitude(rb.velocity, maxSpeed);
		}
	}

	/// <summary>
	/// Step on brake.
	/// Breaking down all wheels
	/// </summary>
	public void StepOnBrake()
	{
		foreach (Wheel2D w in parts.wheels)
		{
			w.Lock();            
		}
	}

	/// <summary>
	/// Releases all wheels.
	/// In this case wheel will rotate free by self.
	/// </summary>
	public void ReleaseWheels()
	{
		foreach (Wheel2D w in parts.wheels)
		{
			w.Release();            
		}
	}
	#endregion

	#region Properties

	public Rigidbody physics
	{
		get 
		{			
			if(_physics == null)
				_physics = gameObject.GetComponent<Rigidbody>();

			return _physics;
		}
	}

    public Vehicle2DModelStats modelStats
    {
        get {
            if (_modelStats == null)
            {
                _modelStats = new Vehicle2DModelStats(this);
            }
            return _modelStats;
        }
    }
    
    public int currentGear
    {
        get { return _currentGear; }
    }

    public int currentRMP
    {
        get { return _currentRMP; }
    }

	public float throttle
	{
		get { return _power; }
	}

	public float mass
	{
		get { return physics.mass; }
		set { physics.mass = value; }
	}

	public float drag
	{
		get { return physics.drag; }
		set { physics.drag = value; }
	}

	public float angularDrag
	{
		get { return physics.angularDrag; }
		set { physics.angularDrag = value; }
	}

	/// <summary>
	/// Gets or sets the center of mass.
	/// </summary>
	/// <value>The center of mass.</value>
	public Vector2 centerOfMass
	{
		
		get
		{
			Vector3 pos = COM.transform.localPosition;
            return new Vector2(pos.x,COM.transform.localPosition.y);
		}
		set
		{
			Vector3 pos = COM.transform.localPosition;
			pos.x = value.x;
			pos.y = value.y;
			COM.transform.localPosition = pos;
		}
	}

	/// <summary>
	/// Gets the parts.
	/// </summary>
	/// <value>The parts.</value>
	public Vehicle2DParts parts
	{
		get
		{
			if(_parts == null)
				_parts =GetComponent<Vehicle2DParts>();

			return _parts;
		}
	}

	/// <summary>
	/// Service objects containner
	/// </summary>
	public Transform serviceTransfrom
	{
		get
		{
			if(_serviceTransfrom == null)
			{
				_serviceTransfrom   = transform.FindChild("Service");
				if(_serviceTransfrom == null)
				{
					_serviceTransfrom = new GameObject("Service").GetComponent<Transform>();
					_serviceTransfrom.parent = gameObject.transform;
					_serviceTransfrom.localScale = Vector3.one;
					_serviceTransfrom.localPosition = Vector3.zero;
				}
			}
			return _serviceTransfrom;
		}
	}

    public bool serviceOjectRenderer
    {
        get { return COM.renderer.enabled; }
        set {
            var rrds = serviceTransfrom.GetComponentsInChildren<Renderer>();
            foreach(var r in rrds)
                r.enabled= value;
            }
    }

	/// <summary>
	/// Returns true if any wheel is touching ground.
	/// </summary>
	/// <value><c>true</c> if this instance is grounded; otherwise, <c>false</c>.</value>
	public bool IsGrounded
	{
		get
		{
			foreach (var w in parts.wheels)
			{
				if(w.IsGrounded)
					return true;
			}
			return false;
		}
	}
	/// <summary>
	/// Current torgue on rear wheels.
	/// </summary>
	/// <value>The current torgue.</value>
	public float currentTorgue
	{
		get { return _currentTorgue; }
	}

	/// <summary>
	/// Chassis speed.
	/// </summary>
	/// <value>The speed.</value>
	public float speed
	{
		get { return _speed; }
	}

    /// <summary>
    /// Gross chassis speed
    /// </summary>
    /// <value>Speed * SpeedValueModifayer.</value>
	public float normalizedSpeed
	{
		get {return Mathf.FloorToInt(Mathf.Abs(_speed) * SpeedValueModifayer);}
	}

	#endregion
	
	/// <summary>
	/// Applays the limitations to rigidbody.
	/// </summary>
	protected virtual void ApplayLimitations()
	{
		physics.centerOfMass = COM.localPosition;
		physics.maxAngularVelocity = maxAngularVelocity;
		
		//! Wheel limitations in easymode presition ofr force limitation
		if(engineMode == V2DEngineMode.EASY)
		{
			foreach (Wheel2D w in parts.wheels)
			{
				w.physics.maxAngularVelocity = maxWheelsRotationSpeed;
			}
		}
	}
}
