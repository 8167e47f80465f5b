/*
 * Captures the screen into a texture after rendering finishes and passes it to one of two
 * callbacks. Ordinary captures first get a logo stamped in the bottom-right corner; win-screen
 * captures are passed on as they are.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class ScreenShotMaker : Singletone<ScreenShotMaker>
{
	public Action<Texture2D> OnScreenshotReady = delegate(Texture2D obj) {};

	public Action<Texture2D> OnWinScreenshotReady = delegate(Texture2D obj) {};

	public void GetScreenshot(bool isWinScreen)
	{
		StartCoroutine(SaveScreenshot(isWinScreen));
	}

	IEnumerator SaveScreenshot(bool isWinScreen)
	{
		// wait till end rendering frame to not get white screen on 1 game frame
		yield return new WaitForEndOfFrame();

		int width = Screen.width;
		int height = Screen.height;
		// RGB24 without mipmaps; ReadPixels copies the whole screen into it, starting at the
		// texture origin.
		Texture2D currentScreenTex = new Texture2D(width, height, TextureFormat.RGB24, false);

		Rect screenRect = new Rect(0,0,width, height);

		currentScreenTex.ReadPixels(screenRect, 0, 0);
		currentScreenTex.Apply();

		if (!isWinScreen)
		{
			Texture2D overlay = ResourcesManager.LoadImage("screenshot_logo");
			
			AddLogo(currentScreenTex, overlay);

			OnScreenshotReady(currentScreenTex);
		}
		else
		{
			OnWinScreenshotReady(currentScreenTex);
		}
	}
	

	/// <summary>
	/// Overlay rows start at y 0, the bottom, and columns are shifted so the logo's right edge
	/// meets the screenshot's. An opaque logo pixel replaces the screen pixel, and a fully
	/// transparent one leaves it unchanged.
	/// </summary>
	void AddLogo(Texture2D newTexture, Texture2D Overlay)
	{
		int logoOffsetX = newTexture.width - Overlay.width;

		for (int i = 0; i < Overlay.height; ++i)
		{
			for (int j = 0; j < Overlay.width; ++j)
			{
				Color overlayColor = Overlay.GetPixel(j, i) * Overlay.GetPixel(j, i).a;
				Color currentColor = newTexture.GetPixel( j + logoOffsetX , i) * (1f - overlayColor.a);

				newTexture.SetPixel( j + logoOffsetX, i, currentColor + overlayColor);
			}
		}

		newTexture.Apply();
	}

}
