/*
 * Works like the plain label localizer except that the token is chosen per platform: iPhone
 * players use IOSToken and every other platform, the editor included, uses AndroidToken.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlatformDependedLabelLocalizator : LangUpdateListener {
	
	public string AndroidToken;
	public string IOSToken;
	public string plaseholderValue;
	public string AddToBegining = string.Empty;
	public string AddToEnd = string.Empty;

	Text _text;

	protected override void Start()
	{
		base.Start();
	}
	
	/// <summary>
	/// Writes only the running platform's token and leaves the other one as it was.
	/// </summary>
	public void SetToken(string localizationToken, string _plaseholderValue = null)
	{
		if (Application.platform==RuntimePlatform.IPhonePlayer)
		{
			IOSToken = localizationToken;
		}
		else
		{
			AndroidToken = localizationToken;
		}
		

		plaseholderValue = _plaseholderValue;
	}
	
	public void SetTextFiled(Text textFiled)
	{
		_text = textFiled;
	}

	public void UpdateLocalization()
	{
		OnLocalizationUpdate();
	}

	/// <summary>
	/// Clears both tokens, so the label stays empty on either platform until a new token is set.
	/// </summary>
	public void ClearText()
	{
		AndroidToken = string.Empty;
		IOSToken = string.Empty;

		OnLocalizationUpdate();
	}

	/// <summary>
	/// Fetched from the same object when no field was assigned through SetTextFiled.
	/// </summary>
	protected override Text MainTextFiled
	{
		get {
			if (_text == null)
			{
				_text = gameObject.GetComponent<Text>();
			}
			
			return _text;
		}
	}
	
	/// <summary>
	/// In each branch an empty token blanks the label; otherwise the translation sits between
	/// AddToBegining and AddToEnd, with "%" replaced when a placeholder is set.
	/// </summary>
	protected override void OnLocalizationUpdate()
	{
		base.OnLocalizationUpdate();

		if (Application.platform==RuntimePlatform.IPhonePlayer)
		{
			if (!string.IsNullOrEmpty(IOSToken))
			{
				if (!string.IsNullOrEmpty(plaseholderValue))
				{
					MainTextFiled.text = AddToBegining + LocalizationController.instance.GetLocalizedString(IOSToken, plaseholderValue) + AddToEnd;
				}
				else
				{
					MainTextFiled.text = AddToBegining + LocalizationController.instance.GetLocalizedString(IOSToken) + AddToEnd;
				}
			}
			else
			{
				MainTextFiled.text = string.Empty;
			}
		}
		else
		{
			if (!string.IsNullOrEmpty(AndroidToken))
			{
				if (!string.IsNullOrEmpty(plaseholderValue))
				{
					MainTextFiled.text = AddToBegining + LocalizationController.instance.GetLocalizedString(AndroidToken, plaseholderValue) + AddToEnd;
				}
				else
				{
					MainTextFiled.text = AddToBegining + LocalizationController.instance.GetLocalizedString(AndroidToken) + AddToEnd;
				}
			}
			else
			{
				MainTextFiled.text = string.Empty;
			}
		}


	}
}
