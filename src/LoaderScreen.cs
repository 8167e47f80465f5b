/*
 * The loading screen LevelLoader keeps across scenes. FadeIn turns it opaque and then raises
 * OnFadeIdCompleteAction; FadeOut turns it transparent again and then raises
 * OnFadeOutCompleteAction. SetProgressFill shows how far the scene load has got, from 0 to 1.
 * The object stays active while transparent, so FindObjectOfType finds it.
 */
using UnityEngine;
using System;
using System.Collections;
using UnityEngine.UI;

public class LoaderScreen : MonoBehaviour
{
	private const float FADE_STEP = 0.1f;

	public Image Background;
	public Slider ProgressBar;

	public Action OnFadeIdCompleteAction = delegate { };
	public Action OnFadeOutCompleteAction = delegate { };

	private float _Alpha;

	void Awake()
	{
		SetAlpha(0f);
	}

	public void SetProgressFill(float progress)
	{
		ProgressBar.value = progress;
	}

	public void FadeIn()
	{
		StopAllCoroutines();
		StartCoroutine(ToOpaque());
	}

	public void FadeOut()
	{
		StopAllCoroutines();
		StartCoroutine(ToTransparent());
	}

	IEnumerator ToOpaque()
	{
		while (_Alpha < 1f)
		{
			SetAlpha(_Alpha + FADE_STEP);
			yield return null;
		}

		OnFadeIdCompleteAction();
	}

	IEnumerator ToTransparent()
	{
		while (_Alpha > 0f)
		{
			SetAlpha(_Alpha - FADE_STEP);
			yield return null;
		}

		OnFadeOutCompleteAction();
	}

	private void SetAlpha(float alpha)
	{
		_Alpha = Mathf.Clamp(alpha, 0f, 1f);

		Color color = Background.color;
		color.a = _Alpha;
		Background.color = color;
		Background.enabled = _Alpha > 0f;
		ProgressBar.gameObject.SetActive(_Alpha > 0f);
	}
}
