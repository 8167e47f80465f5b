/*
 * Fills a UI Text from a localization token, optionally replacing "%" with a placeholder value and
 * wrapping the result in fixed prefix and suffix strings; the base class reruns this on every
 * language change.
 */
using UnityEngine;
using UnityEngine.UI;

public class LabelLocalizator : LangUpdateListener {

	public string token;
	public string plaseholderValue;
	public string AddToBegining = string.Empty;
	public string AddToEnd = string.Empty;
	public bool AllToUpperCase = false;

	Text _text;

	void Awake()
	{
		_text = gameObject.GetComponent<Text>();
	}

	protected override void Start()
	{
		base.Start();
	}

	/// <summary>
	/// Only stores the values; the text changes on the next OnLocalizationUpdate, which comes from
	/// Start, a language change or UpdateLocalization.
	/// </summary>
	public void SetToken(string localizationToken, string _plaseholderValue = null)
	{
		token = localizationToken;
		plaseholderValue = _plaseholderValue;
	}

	public void SetTextFiled(Text textFiled)
	{
		if (AllToUpperCase)
		{
			string uppedString = textFiled.text;
			_text.text = uppedString.ToUpper();
		}
		else
		{
			_text = textFiled;
		}
	}

	public void UpdateLocalization()
	{
		OnLocalizationUpdate();
	}

	public void ClearText()
	{
		token = string.Empty;
		OnLocalizationUpdate();
	}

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

	protected override void OnLocalizationUpdate()
	{
		base.OnLocalizationUpdate();

		// An empty token blanks the label. Example: translation "% coins", placeholder "10" and
		// prefix "+" give "+10 coins".
		if (!string.IsNullOrEmpty(token))
		{
			if (!string.IsNullOrEmpty(plaseholderValue))
			{
				MainTextFiled.text = AddToBegining + LocalizationController.instance.GetLocalizedString(token, plaseholderValue) + AddToEnd;
			}
			else
			{
				MainTextFiled.text = AddToBegining + LocalizationController.instance.GetLocalizedString(token) + AddToEnd;
			}
		}
		else
		{
			MainTextFiled.text = string.Empty;
		}
	}
}
