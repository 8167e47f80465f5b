/*
 * Draws an immediate-mode debug panel that reads and edits the Vehicle2D on the same GameObject. A
 * toggle button opens it, and a three-tab toolbar then picks one of three drawing methods. Each of
 * those methods restarts the shared startY cursor at 70 and moves it down row by row. The General
 * tab writes its sliders straight into vehicle fields. The Wheels tab binds each slider to the
 * first wheel and copies the value to every wheel. The Info tab shows speed, torque and the
 * suspension load of each wheel.
 */
using System;
using UnityEngine;

/// <summary>
/// Use this script to show game settings panel.
/// </summary>
public class V2DGameSettingPanel : MonoBehaviour
{
	/// <summary>
	/// True while the panel is open; the toggle button flips it and the same OnGUI pass reads it to
	/// decide what to draw.
	/// </summary>
	private bool settingsMode;
	private int toolbarIndex;
	/// <summary>
	/// Vertical layout cursor shared by the tab methods; each method resets it first, because OnGUI
	/// runs several times per frame and would otherwise keep pushing rows down.
	/// </summary>
	private float startY;

	/// <summary>
	/// Single static slot filled by SetGUIColor and read by RestoreGUIColor; it holds only one
	/// saved color, so set and restore calls must be paired, not nested.
	/// </summary>
	private static Color GUI_COLOR = Color.white;

	private void OnGUI()
	{
		string buttonText;
		if (this.settingsMode)
		{
			buttonText = "Close Settings";
		}
		else
		{
			buttonText = "Open Settings";
		}
		Rect screenRect = new Rect(10f, 10f, 110f, 40f);
		if (this.settingsMode)
		{
			// When the panel is open the button moves to x=325, so it clears the 300-wide toolbar
			// drawn at x=10.
			screenRect = new Rect(325f, 10f, 110f, 40f);
		}
		if (GUI.Button(screenRect, buttonText))
		{
			// The new state is used right below, so the panel appears or closes in the same pass
			// that handles the click.
			this.settingsMode = !this.settingsMode;
		}
		if (this.settingsMode)
		{
			string[] tabs = new string[]{
				"General",
				"Wheels",
				"Info"
			};
			// GUI.Toolbar returns the clicked tab, or the current index when nothing is clicked,
			// so the selection persists across frames in toolbarIndex.
			this.toolbarIndex = GUI.Toolbar(new Rect(10f, 10f, 300f, 40f), this.toolbarIndex, tabs);
			switch (this.toolbarIndex)
			{
				case 0:
				{
					this.GeneralSettings();
					return;
				}
				case 1:
				{
					this.WheelsSettings();
					return;
				}
				case 2:
				{
					this.Info();
					return;
				}
				default:
				{
					return;
				}
			}
		}
		else
		{
			return;
		}
	}

	private Rect position
	{
		get
		{
			// Fixed layout base; the tab methods use only its width of 300.
			return new Rect(10f, 0f, 300f, 20f);
		}
	}

	private float RIGHT_MARGIN
	{
		get
		{
			return 0f;
		}
	}

	private Vehicle2D vehicle
	{
		get
		{
			// Looked up on every access, so the panel needs a Vehicle2D on its own GameObject.
			return this.GetComponent<Vehicle2D>();
		}
	}

	private Wheel2D wheel
	{
		get
		{
			// The first wheel is the source for every Wheels-tab slider, so the vehicle needs at
			// least one wheel.
			return this.vehicle.parts.wheels[0];
		}
	}

	private void Info()
	{
		this.startY = 70f;
		float lineHeight = 25f;
		// With a width of 300 and a margin of 0, the box is 330 wide and each column is 150 wide,
		// so values start at x=155 (165 for speed).
		Rect rect = new Rect(0f, this.startY, this.position.width - this.RIGHT_MARGIN + 30f, 400f);
		GUI.Box(rect, string.Empty);
		float columnWidth = (this.position.width - this.RIGHT_MARGIN) / 2f;
		// Rounded to two decimals for display, e.g. 12.3456 shows as 12.35.
		double rounded = Math.Round(this.vehicle.speed, 2);
		string speedText = rounded.ToString();
		this.startY = this.startY + lineHeight;
		GUI.Label(new Rect(15f, this.startY, columnWidth, 30f), "Speed:");
		GUI.Label(new Rect(columnWidth + 15f, this.startY, columnWidth, 30f), speedText);
		this.startY = this.startY + lineHeight;
		rounded = Math.Round(this.vehicle.currentTorgue, 2);
		string torgueText = rounded.ToString();
		GUI.Label(new Rect(15f, this.startY, columnWidth, 30f), "Torgue:");
		GUI.Label(new Rect(columnWidth + 5f, this.startY, columnWidth, 30f), torgueText);
		this.startY = this.startY + (lineHeight + 5f);
		rect = new Rect(15f, this.startY, this.position.width - this.RIGHT_MARGIN, 30f);
		GUI.Label(rect, "Wheels:");
		foreach (Wheel2D vehicleWheel in this.vehicle.parts.wheels)
		{
			// A missing wheel entry refreshes the parts and ends this pass early; the remaining
			// rows are drawn again on the next OnGUI call.
			if (vehicleWheel == null)
			{
				this.vehicle.parts.Refresh();
				return;
			}
			this.startY = this.startY + lineHeight;
			GUI.Label(new Rect(15f, this.startY, columnWidth, 30f), vehicleWheel.name);
			this.startY = this.startY + lineHeight;
			// Abs shows only the magnitude of the spin, so either direction of rotation reads
			// positive.
			string angularSpeedText = Math.Abs(Math.Round(vehicleWheel.angularSpeed, 2)).ToString();
			GUI.Label(new Rect(15f, this.startY, columnWidth, 30f), "Angular Speed:");
			GUI.Label(new Rect(columnWidth + 5f, this.startY, columnWidth, 30f), angularSpeedText);
			this.startY = this.startY + lineHeight;
			GUI.Label(new Rect(15f, this.startY, columnWidth, 30f), "Suspension Comp:");
			// Color bands compare compression with stroke: for a stroke of 1, a compression of
			// 0.95 shows red (at least 90%), 0.6 shows yellow (at least 50%) and 0.3 shows green.
			if (vehicleWheel.suspensionCompressionDistance >= vehicleWheel.suspension.Stroke * 0.9)
			{
				V2DGameSettingPanel.SetGUIColor(Color.red);
			}
			else if (vehicleWheel.suspensionCompressionDistance >= vehicleWheel.suspension.Stroke * 0.5)
			{
				V2DGameSettingPanel.SetGUIColor(Color.yellow);
			}
			else
			{
				V2DGameSettingPanel.SetGUIColor(Color.green);
			}
			GUI.Label(new Rect(columnWidth + 5f, this.startY, columnWidth, 30f), vehicleWheel.suspensionCompressionPercentage + "%");
			// Restored right after the label, so the color does not carry over to later widgets.
			V2DGameSettingPanel.RestoreGUIColor();
			this.startY = this.startY + 10f;
		}
	}

	private void WheelsSettings()
	{
		this.startY = 70f;
		float lineHeight = 25f;
		Rect rect = new Rect(0f, this.startY, this.position.width - this.RIGHT_MARGIN + 30f, 400f);
		GUI.Box(rect, string.Empty);
		rect = new Rect(15f, this.startY, this.position.width - this.RIGHT_MARGIN, 30f);
		GUI.Label(rect, "Size:");
		this.startY = this.startY + lineHeight;
		// The slider edits the first wheel, then the loop copies the value to every wheel so all
		// wheels stay identical; any per-wheel differences are overwritten the first time this tab
		// is drawn.
		this.wheel.size = GUI.HorizontalSlider(new Rect(5f, this.startY, this.position.width - this.RIGHT_MARGIN, 16f), this.wheel.size, 0.1f, 2f);
		foreach (Wheel2D otherWheel in this.vehicle.parts.wheels)
		{
			otherWheel.size = this.wheel.size;
		}
		this.startY = this.startY + lineHeight;
		rect = new Rect(15f, this.startY, this.position.width - this.RIGHT_MARGIN, 30f);
		GUI.Label(rect, "Weight:");
		this.startY = this.startY + lineHeight;
		this.wheel.mass = GUI.HorizontalSlider(new Rect(5f, this.startY, this.position.width - this.RIGHT_MARGIN, 16f), this.wheel.mass, 1f, 100f);
		foreach (Wheel2D otherWheel in this.vehicle.parts.wheels)
		{
			otherWheel.mass = this.wheel.mass;
		}
		this.startY = this.startY + lineHeight;
		rect = new Rect(15f, this.startY, this.position.width - this.RIGHT_MARGIN, 30f);
		GUI.Label(rect, "Wheel Tenacity:");
		this.startY = this.startY + lineHeight;
		this.wheel.WheelGrip = GUI.HorizontalSlider(new Rect(5f, this.startY, this.position.width - this.RIGHT_MARGIN, 16f), this.wheel.WheelGrip, 0f, 100f);
		foreach (Wheel2D otherWheel in this.vehicle.parts.wheels)
		{
			otherWheel.WheelGrip = this.wheel.WheelGrip;
		}
		this.startY = this.startY + lineHeight;
		rect = new Rect(15f, this.startY, this.position.width - this.RIGHT_MARGIN, 30f);
		GUI.Label(rect, "Joint Max Force:");
		this.startY = this.startY + lineHeight;
		// The force and damper sliders range from -100 to 100, so they can set negative values.
		this.wheel.suspension.maximumForce = GUI.HorizontalSlider(new Rect(5f, this.startY, this.position.width - this.RIGHT_MARGIN, 16f), this.wheel.suspension.maximumForce, -100f, 100f);
		foreach (Wheel2D otherWheel in this.vehicle.parts.wheels)
		{
			otherWheel.suspension.maximumForce = this.wheel.suspension.maximumForce;
		}
		this.startY = this.startY + lineHeight;
		rect = new Rect(15f, this.startY, this.position.width - this.RIGHT_MARGIN, 30f);
		GUI.Label(rect, "Suspension Limit:");
		this.startY = this.startY + lineHeight;
		// Limit is read into a local and written to every wheel, the first included, instead of
		// being assigned through the first wheel like the other sliders.
		float limit = this.wheel.suspension.Limit;
		limit = GUI.HorizontalSlider(new Rect(5f, this.startY, this.position.width - this.RIGHT_MARGIN, 16f), limit, 0f, 2f);
		foreach (Wheel2D otherWheel in this.vehicle.parts.wheels)
		{
			otherWheel.suspension.Limit = limit;
		}
		this.startY = this.startY + lineHeight;
		rect = new Rect(15f, this.startY, this.position.width - this.RIGHT_MARGIN, 30f);
		GUI.Label(rect, "Suspension Spring:");
		this.startY = this.startY + lineHeight;
		this.wheel.suspension.Spring = GUI.HorizontalSlider(new Rect(5f, this.startY, this.position.width - this.RIGHT_MARGIN, 16f), this.wheel.suspension.Spring, 0f, 100f);
		foreach (Wheel2D otherWheel in this.vehicle.parts.wheels)
		{
			otherWheel.suspension.Spring = this.wheel.suspension.Spring;
		}
		this.startY = this.startY + lineHeight;
		rect = new Rect(15f, this.startY, this.position.width - this.RIGHT_MARGIN, 30f);
		GUI.Label(rect, "Suspension Damper:");
		this.startY = this.startY + lineHeight;
		this.wheel.suspension.Damper = GUI.HorizontalSlider(new Rect(5f, this.startY, this.position.width - this.RIGHT_MARGIN, 16f), this.wheel.suspension.Damper, -100f, 100f);
		foreach (Wheel2D otherWheel in this.vehicle.parts.wheels)
		{
			otherWheel.suspension.Damper = this.wheel.suspension.Damper;
		}
	}

	private void GeneralSettings()
	{
		this.startY = 70f;
		float lineHeight = 25f;
		Rect rect = new Rect(0f, this.startY, this.position.width - this.RIGHT_MARGIN + 30f, 400f);
		GUI.Box(rect, string.Empty);
		rect = new Rect(15f, this.startY, this.position.width - this.RIGHT_MARGIN, 30f);
		GUI.Label(rect, "Weight:");
		this.startY = this.startY + lineHeight;
		// Each slider writes straight into a vehicle field on every pass; an untouched slider
		// returns the current value, so the field keeps that value.
		this.vehicle.mass = GUI.HorizontalSlider(new Rect(15f, this.startY, this.position.width - this.RIGHT_MARGIN, 16f), this.vehicle.mass, 1f, 100f);
		this.startY = this.startY + lineHeight;
		rect = new Rect(15f, this.startY, this.position.width - this.RIGHT_MARGIN, 30f);
		GUI.Label(rect, "Drag:");
		this.startY = this.startY + lineHeight;
		this.vehicle.drag = GUI.HorizontalSlider(new Rect(15f, this.startY, this.position.width - this.RIGHT_MARGIN, 16f), this.vehicle.drag, 0f, 2f);
		this.startY = this.startY + lineHeight;
		rect = new Rect(15f, this.startY, this.position.width - this.RIGHT_MARGIN, 30f);
		GUI.Label(rect, "Angular Drag:");
		this.startY = this.startY + lineHeight;
		this.vehicle.angularDrag = GUI.HorizontalSlider(new Rect(15f, this.startY, this.position.width - this.RIGHT_MARGIN, 16f), this.vehicle.angularDrag, 0f, 2f);
		this.startY = this.startY + lineHeight;
		rect = new Rect(5f, this.startY, this.position.width - this.RIGHT_MARGIN, 30f);
		GUI.Label(rect, "Tilt Power:");
		this.startY = this.startY + lineHeight;
		this.vehicle.tiltPower = GUI.HorizontalSlider(new Rect(15f, this.startY, this.position.width - this.RIGHT_MARGIN, 16f), this.vehicle.tiltPower, 0f, 100f);
		this.startY = this.startY + lineHeight;
		rect = new Rect(15f, this.startY, this.position.width - this.RIGHT_MARGIN, 30f);
		GUI.Label(rect, "Torque:");
		this.startY = this.startY + (lineHeight + 5f);
		this.vehicle.torque = GUI.HorizontalSlider(new Rect(15f, this.startY, this.position.width - this.RIGHT_MARGIN, 16f), this.vehicle.torque, 0f, 100f);
		this.startY = this.startY + lineHeight;
		rect = new Rect(15f, this.startY, this.position.width - this.RIGHT_MARGIN, 30f);
		GUI.Label(rect, "Max Speed:");
		this.startY = this.startY + (lineHeight + 5f);
		this.vehicle.maxSpeed = GUI.HorizontalSlider(new Rect(15f, this.startY, this.position.width - this.RIGHT_MARGIN, 16f), this.vehicle.maxSpeed, 0.5f, 100f);
		this.startY = this.startY + lineHeight;
		rect = new Rect(15f, this.startY, this.position.width - this.RIGHT_MARGIN, 30f);
		GUI.Label(rect, "Max Wheels Rotation Speed:");
		this.startY = this.startY + lineHeight;
		this.vehicle.maxWheelsRotationSpeed = GUI.HorizontalSlider(new Rect(5f, this.startY, this.position.width - this.RIGHT_MARGIN, 16f), this.vehicle.maxWheelsRotationSpeed, 0f, 100f);
	}

	public static void SetGUIColor(Color c)
	{
		// Remembers the current GUI.color before replacing it.
		V2DGameSettingPanel.GUI_COLOR = GUI.color;
		GUI.color = c;
	}

	public static void RestoreGUIColor()
	{
		GUI.color = V2DGameSettingPanel.GUI_COLOR;
	}
}
