/*
 * Asks the server for ads for the device's country. The country code is unknown at construction,
 * so Send fills it in before it calls the base send. In the editor it uses a fixed code at once.
 * On Android and iOS it subscribes to the native locale callback and asks for the locale. Each
 * callback unsubscribes itself, stores the code and then sends. On any other platform Send does
 * nothing.
 */
using UnityEngine;
using System.Collections.Generic;

public class WS_GetAds : WS_BasePackage
{
    public const string PackId = "GetAdds";
	private string _CountryCode;
	
    public WS_GetAds () : base(WS_GetAds.PackId) 
    {
    }

    public override Dictionary<string, object> GenerateData () 
	{
        Dictionary<string, object> data = new Dictionary<string, object>();	
	
		data.Add("country", _CountryCode);
        return data;
    }
	
	
	 public override bool AuthenticationRequired 
	{
        get
        {
            return false;
        }
    }
	
	public override void Send () 
	{
		switch(Application.platform)
		{
			case RuntimePlatform.OSXEditor:
			case RuntimePlatform.WindowsEditor:
				_CountryCode = "ua";
				base.Send ();
				break;
			case RuntimePlatform.Android:
				// The handler is subscribed before the request, so it is in place even if the
				// locale arrives during the call.
				AndroidNativeUtility.LocaleInfoLoaded += HandleLocaleInfoLoaded;
				AndroidNativeUtility.Instance.LoadLocaleInfo();
				break;
			case RuntimePlatform.IPhonePlayer:
				IOSNativeUtility.OnLocaleLoaded += HandleOnLocaleLoaded;
				IOSNativeUtility.Instance.GetLocale();
				break;
		}
	}

    private void HandleOnLocaleLoaded(ISN_Locale locale) 
	{
        // The handler unsubscribes first, so a later locale event cannot send this package a
        // second time.
        IOSNativeUtility.OnLocaleLoaded -= HandleOnLocaleLoaded;

		_CountryCode = locale.CountryCode;
		base.Send();
	}

    private void HandleLocaleInfoLoaded(AN_Locale locale) 
	{
        AndroidNativeUtility.LocaleInfoLoaded -= HandleLocaleInfoLoaded;
		_CountryCode = locale.CountryCode;
		base.Send();
    }
}
