// Stand-in for the Ultimate Mobile camera and share utilities: no gallery and no share sheet, so calls are accepted and go nowhere.
using UnityEngine;

public class UM_Camera : SA_Singleton<UM_Camera>
{
	public void SaveImageToGalalry(Texture2D image)
	{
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
