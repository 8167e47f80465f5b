/*
 * Awake reads the static v2D choice and shows the matching vehicle at the spawn point. The OnGUI
 * buttons store a new choice and reload the scene. Because v2D is static, it survives the reload,
 * and the next Awake applies it.
 */
using UnityEngine;

public class VehicleChoose : MonoBehaviour
{
	/// <summary>
	/// Must exactly match one of the strings tested in Awake; any other value leaves every vehicle
	/// in its scene state.
	/// </summary>
	public static string v2D = "ShowBike";

	public GameObject Coupe;

	public GameObject PickUp;

	public GameObject BigFoot;

	public GameObject Moto;

	public GameObject Bike;

	public GameObject spawnPoint;

	private void Awake()
	{
		if (VehicleChoose.v2D == "ShowCoupe")
		{
			this.ShowCoupe();
		}
		if (VehicleChoose.v2D == "ShowPickUp")
		{
			this.ShowPickUp();
		}
		if (VehicleChoose.v2D == "ShowBigFoot")
		{
			this.ShowBigFoot();
		}
		if (VehicleChoose.v2D == "ShowMoto")
		{
			this.ShowMoto();
		}
		if (VehicleChoose.v2D == "ShowBike")
		{
			this.ShowBike();
		}
		if (VehicleChoose.v2D == "Insane")
		{
			// Challenge mode neither calls disableAll nor moves anything: the four vehicles appear
			// at their own scene positions, and Bike keeps its scene state.
			this.Coupe.SetActive(true);
			this.PickUp.SetActive(true);
			this.BigFoot.SetActive(true);
			this.Moto.SetActive(true);
		}
	}

	public void disableAll()
	{
		this.Coupe.SetActive(false);
		this.PickUp.SetActive(false);
		this.BigFoot.SetActive(false);
		this.Moto.SetActive(false);
		this.Bike.SetActive(false);
	}

	private void OnGUI()
	{
		// Buttons sit 50 pixels above the bottom edge and 130 apart, with x at 10, 140, 270, 400,
		// 530 and 660.
		Rect buttonRect = new Rect(10f, Screen.height - 50, 110f, 40f);
		float buttonSpacing = 130f;
		if (GUI.Button(buttonRect, "Coupe"))
		{
			VehicleChoose.v2D = "ShowCoupe";
			// Reloading by name runs Awake again in the fresh copy of the scene.
			Application.LoadLevel(Application.loadedLevelName);
		}
		buttonRect.x = buttonRect.x + buttonSpacing;
		if (GUI.Button(buttonRect, "PickUp"))
		{
			VehicleChoose.v2D = "ShowPickUp";
			Application.LoadLevel(Application.loadedLevelName);
		}
		buttonRect.x = buttonRect.x + buttonSpacing;
		if (GUI.Button(buttonRect, "Big Foot"))
		{
			VehicleChoose.v2D = "ShowBigFoot";
			Application.LoadLevel(Application.loadedLevelName);
		}
		buttonRect.x = buttonRect.x + buttonSpacing;
		if (GUI.Button(buttonRect, "Moto"))
		{
			VehicleChoose.v2D = "ShowMoto";
			Application.LoadLevel(Application.loadedLevelName);
		}
		buttonRect.x = buttonRect.x + buttonSpacing;
		if (GUI.Button(buttonRect, "Bike"))
		{
			VehicleChoose.v2D = "ShowBike";
			Application.LoadLevel(Application.loadedLevelName);
		}
		buttonRect.x = buttonRect.x + buttonSpacing;
		if (GUI.Button(buttonRect, "Challenge :)"))
		{
			VehicleChoose.v2D = "Insane";
			Application.LoadLevel(Application.loadedLevelName);
		}
	}

	private void ShowBigFoot()
	{
		// Disabling everything first leaves exactly this one vehicle active.
		this.disableAll();
		this.BigFoot.SetActive(true);
		this.BigFoot.transform.position = this.spawnPoint.transform.position;
	}

	private void ShowBike()
	{
		this.disableAll();
		this.Bike.SetActive(true);
		this.Bike.transform.position = this.spawnPoint.transform.position;
	}

	private void ShowCoupe()
	{
		this.disableAll();
		this.Coupe.SetActive(true);
		this.Coupe.transform.position = this.spawnPoint.transform.position;
	}

	private void ShowMoto()
	{
		this.disableAll();
		this.Moto.SetActive(true);
		this.Moto.transform.position = this.spawnPoint.transform.position;
	}

	private void ShowPickUp()
	{
		this.disableAll();
		this.PickUp.SetActive(true);
		this.PickUp.transform.position = this.spawnPoint.transform.position;
	}
}
