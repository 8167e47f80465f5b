/*
 * A radio-style toggle: a click only ever selects, and raises OnToggled when it turns on.
 * EnableButton and DisableButton set the state without raising the event, and the pointer image
 * and text colour mirror the selection.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class ToggleButtonUIController : MonoBehaviour
{
	public Text buttonText;
	public Image togglePointer;
	public Color activeColor;

	public event Action OnToggled = delegate {};

	private bool _selected;

	private void Start()
	{
	}

	public void OnToggleClick()
	{
		ESoundManager.PlaySound(GameConfig.CLICK_SOUND);

		// The click sound plays even when the button is already selected.
		if (_selected)
		{
			return;
		}
		
		ToggleState();
		
		OnToggled();
	}

	public void EnableButton()
	{
		_selected = true;
		UpdateButtonUI();
	}

	public void DisableButton()
	{
		_selected = false;
		UpdateButtonUI();
	}

	public bool Selected { get { return _selected; } }

	private void ToggleState()
	{
		_selected = !_selected;

		UpdateButtonUI();
	}

	private void UpdateButtonUI()
	{
		togglePointer.enabled = _selected;
		buttonText.color = _selected ? activeColor : Color.white;
	}
	
}
