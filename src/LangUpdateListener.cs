/*
 * Base for localized labels: Start applies the current language once and subscribes to the static
 * language-change event, and OnDestroy unsubscribes so destroyed labels are no longer called.
 */
using UnityEngine;
using UnityEngine.UI;

public abstract class LangUpdateListener : MonoBehaviour {

	string _IinitialFontName;

	protected abstract Text MainTextFiled
	{
		get;
	}
	
	protected virtual void Start()
	{
		OnLocalizationUpdate();
		LocalizationController.LocalizationUpdated += OnLocalizationUpdate;
	}

	/// <summary>
	/// Captured on first read, before any font swap, so later lookups still key on the label's
	/// original font.
	/// </summary>
	public string IinitialFontName
	{
		get
		{
			if (_IinitialFontName == null)
			{
				_IinitialFontName = MainTextFiled.font.name;
			}

			return _IinitialFontName;
		}
	}
	
	protected virtual void OnLocalizationUpdate()
	{
		MainTextFiled.font = LocalizationController.instance.GetFont(IinitialFontName);
	}
	
	protected virtual void OnDestroy()
	{
		LocalizationController.LocalizationUpdated -= OnLocalizationUpdate;
	}
}
