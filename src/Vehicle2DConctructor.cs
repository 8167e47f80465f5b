/*
 * Static helpers that assemble vehicles and wheels from Resources. CreateVehicle2D builds a bare
 * vehicle with a rigidbody, Vehicle2D and Vehicle2DParts, while CreateVehicle2DFromPrefab
 * instantiates a stored prefab. Both attach a hidden center-of-mass marker under the vehicle's
 * Service transform and assign it to COM. AddWheel picks a wheel name not already in the parts
 * list, attaches a suspension prefab to the vehicle body and refreshes the list. NewName finds a
 * scene object name that is still free.
 */
using UnityEngine;

//! Holds methhods for vehicle construcion
public class Vehicle2DConctructor : MonoBehaviour {

    /// <summary>
    /// Creates the vehicle2 d custom.
    /// Create very simple vehicle withe custom params.
    /// </summary>
    public static void CreateVehicle2D()
    {
        // The name is chosen before the object exists, so the check cannot match the new vehicle
        // itself.
        string name= NewName;
	
	var vehicle = new GameObject(name);
	var rigidBody = vehicle.AddComponent<Rigidbody>();
 	vehicle.AddComponent<Vehicle2D>();
	vehicle.AddComponent<Vehicle2DParts>();

        var v= vehicle.GetComponent<Vehicle2D>();
        var com = Instantiate(Resources.Load("V2DObjects/COM")) as GameObject;
        // serviceTransfrom creates the Service child when the vehicle has none.
        com.transform.parent = v.serviceTransfrom;
        com.transform.localPosition = Vector3.zero;
        com.name = "CenterOfMass";
        com.renderer.enabled = false;
        v.COM = com.transform;
        
        // The body can move only in the XY plane and can rotate only about Z.
        rigidBody.constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
    }

    /// <summary>
    /// Creates the V2D pre defined vehicle.
    /// Prefranse simple vehicle data master prefab.
    /// </summary>
    /// <param name="prefab">.v2d vehicle schema name</param>
    public static void CreateVehicle2DFromPrefab(string prefab)
    {
        var vehiclePrefab  = Instantiate(Resources.Load(prefab)) as GameObject;
        vehiclePrefab.name = NewName;
        var v = vehiclePrefab.GetComponent<Vehicle2D>();
        var com = Instantiate(Resources.Load("V2DObjects/COM")) as GameObject;
        com.transform.parent = v.serviceTransfrom;
        com.transform.localPosition = Vector3.zero;
        com.name = "CenterOfMass";
        com.renderer.enabled = false;
        v.COM = com.transform;

    }
	public static Transform CreateSuspensionLimitRenderer()
	{
		var lr = Instantiate(Resources.Load("V2DObjects/SuspensionLmitRenderer")) as GameObject;
		return lr.transform;
	}

    /// <summary>
    /// Settings minimum avalible wheel name;
    /// </summary>

    public static void AddWheel(Vehicle2D vehicle)
    {
		string wheelName = "Wheel";
        bool unique = false;
        int filterNumber = 0;
        string tempName =wheelName;
        Wheel2D concrolWheel;
        // Example: if "Wheel" and "Wheel 1" are listed, the loop settles on "Wheel 2".
        while (!unique)
        {
            concrolWheel = vehicle.parts.GetWheelByName(tempName);
            if (concrolWheel!=null)
            {
                filterNumber += 1;
				tempName = wheelName + " " + filterNumber.ToString();
            }
            else
            {
                unique = true;
            }
        }

        var wheelPrefab  = Instantiate(Resources.Load("V2DObjects/SuspensionJoint")) as GameObject;
		wheelPrefab.transform.parent = vehicle.transform;
		wheelPrefab.transform.localPosition = Vector3.zero;
		wheelPrefab.transform.localScale = Vector3.one;
		wheelPrefab.transform.rotation = Quaternion.Euler(Vector3.zero);

		var suspension = wheelPrefab.GetComponent<Suspension2D>();
		// Joins the suspension to the vehicle's rigidbody.
		suspension.SetConnectedBody(vehicle.physics);
        // SetName renames both the wheel and its suspension.
        suspension.connectedWheel.SetName(tempName);
        // Rescanning puts the new wheel into the list, so the next AddWheel sees its name as
        // taken.
        vehicle.parts.Refresh();
    }

    public static string NewName
    {
        get
        {
            string defaultName = "New Vehicle";
            bool unique = false;
            int nameSource = 0;
            string tempName =defaultName;
            // Example: with "New Vehicle" already in the scene, the loop returns "New Vehicle 1".
            while (!unique)
            {
                GameObject concrolName = GameObject.Find(tempName);
                if (concrolName!=null)
                {
                    nameSource += 1;
                    tempName = defaultName + " " + nameSource.ToString();
                }
                else
                {
                    unique = true;
                }
            }
            return tempName;
        }
    }
}
