// Stand-in for the Ultimate Mobile camera and share utilities: no gallery and no share sheet; images saved to the gallery are kept in a list, shares go nowhere.
using System.Collections.Generic;
using UnityEngine;

public class UM_Camera : SA_Singleton<UM_Camera>
{
	/// <summary>
	/// The images saved to the gallery, in order.
	/// </summary>
	public readonly List<Texture2D> SavedImages = new List<Texture2D>();

	public void SaveImageToGalalry(Texture2D image)
	{
		SavedImages.Add(image);
	}
}

public static class UM_ShareUtility
{
	public static void FacebookShare(string message, Texture2D texture)
	{
	}

	public static void TwitterShare(string status, Texture2D texture)
	{
	}

	public static void InstagramShare(Texture2D texture)
	{
	}

	public static void SendMail(string subject, string body, string recipients)
	{
	}
}
