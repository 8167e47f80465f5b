/*
 * Runs the control-scheme settings: Start caches the two buttons' Images and syncs their sprites
 * to the saved PlayerData.ControlType, and the Set methods write a new type and then refresh. It
 * also swaps the shadows row for a restore-purchases row on iPhone.
 */
using UnityEngine;
using UnityEngine.UI;

public class ControlsButtonController : MonoBehaviour {

	public Button Gyro;
	public Button Buttons;
	Image GyroImg;
	Image ButtonsImg;
	public Sprite ButtonsActiveSprite;
	public Sprite ButtonsDefaultSprite;
	public Sprite GyroActiveSprite;
	public Sprite GyroDefaultSprite;

	public GameObject GyroSensivity;
	public GameObject GyroLabel;

	public GameObject ShadowsPanel;
	public GameObject ShadowsLabel;

	public GameObject RestoreLabel;
	public GameObject RestoreButton;

	void Start () {
	
		GyroImg = Gyro.GetComponent<Image> ();
		ButtonsImg = Buttons.GetComponent<Image>();
		UpdateControlState ();

		// Only the iPhone player shows the restore row; every other platform, the editor included,
		// shows the shadows row instead.
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			ShadowsPanel.SetActive (false);
			ShadowsLabel.SetActive (false);
			RestoreButton.SetActive (true);
			RestoreLabel.SetActive (true);
			Debug.Log("ST: Activating the restoe panel");
		} else {
			ShadowsPanel.SetActive (true);
			ShadowsLabel.SetActive (true);
			RestoreButton.SetActive (false);
			RestoreLabel.SetActive (false);
		}
	}

	public void RestorePurchasesClick() {
		Singletone<ST_BillingManager>.Instance.RestorePurchases ();
	}

	public void SetButtonsControl()
	{
		Singletone<PlayerData>.Instance.ControlType = ControlType.buttons;
		UpdateControlState();
	}
	
	public void SetGyroControl()
	{
		Singletone<PlayerData>.Instance.ControlType = ControlType.gyro;
		UpdateControlState();
	}
	
	void TurnSensivityOn()
	{
		GyroSensivity.SetActive(true);
		GyroLabel.SetActive (true);
	}

	void TurnSensivityOff()
	{
		GyroSensivity.SetActive(false);
		GyroLabel.SetActive (false);
	}

	void UpdateControlState()
	{
		// The chosen scheme gets its active sprite and the other its default one; the sensitivity
		// controls show only for gyro, and any other ControlType value changes nothing.
		switch (Singletone<PlayerData>.Instance.ControlType)
		{
		case ControlType.buttons: 
			ButtonsImg.sprite = ButtonsActiveSprite;
			GyroImg.sprite = GyroDefaultSprite;
			TurnSensivityOff();
			break;
		case ControlType.gyro: 
			GyroImg.sprite = GyroActiveSprite;
			ButtonsImg.sprite = ButtonsDefaultSprite;
			TurnSensivityOn();					
			break;
		}
	}
}
