/*
 * Shows a login or logout label on a button and flips the session on press. The localized labels
 * are cached at start and again whenever localization changes. The label is then picked from the
 * current login state each physics tick while the settings screen is up.
 */
using UnityEngine;
using UnityEngine.UI;

public class FacebookSettingsController : MonoBehaviour 
{

	public Text ButtonText;
	private string Login = string.Empty;
	private string Logout = string.Empty;

	void Start () 
	{
		SetLoginButtonText();
		LocalizationController.LocalizationUpdated += SetLoginButtonText;
	}

	void OnDestroy()
	{
		LocalizationController.LocalizationUpdated -= SetLoginButtonText;
	}
	
	void SetLoginButtonText() 
	{
		Logout = SA_Singleton<LocalizationController>.instance.GetLocalizedString("logout_google");
		Login = SA_Singleton<LocalizationController>.instance.GetLocalizedString("login_google");
	}

	public void ButtonHandler()
	{
		if (ST_Facebook.Instance.IsLoggedIn)
		{
			ST_Facebook.Instance.LogOut();
		}
		else
		{
			ST_Facebook.Instance.LogIn();
		}
	}

	void FixedUpdate () 
	{
		// The label follows the login state by polling, so a login finished elsewhere is picked up
		// within a tick.
		if(GarageUIController.Instance.IsSettingsOnScreen)
		{
			if (ST_Facebook.Instance.IsLoggedIn)
			{
				ButtonText.text = Logout;
			}
			else
			{
				ButtonText.text = Login;
			}
		}
	}

}
