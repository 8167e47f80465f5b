/*
 * Wraps the Android ad and payment plugins behind a lazily created singleton and keeps the state
 * of the ad icons shown over the game. The first use of Instance runs Init, which loads both Java
 * classes, hands them the current activity, and creates the two callback GameObjects that the
 * native side reports to. Banner, full-screen, video and icon calls then go straight to static
 * Java methods, and iconName, largeIcon and lockIcon record what is on screen. Two PlayerPrefs
 * counters track how many rewarded videos are left before each prize bike unlocks, and other
 * PlayerPrefs keys hold the daily-bonus and daily-share state.
 */
using UnityEngine;
using System;

public class Adunion4Unity
{
	private static Adunion4Unity mInstance;//单例对象

	//封装类
	private AndroidJavaClass mAndroidAdClass;
	private AndroidJavaClass mAndroidPayClass;
	private AndroidJavaObject mAdnroidGameObj;

	//AndroidActivity封装类
	private AndroidJavaObject mActivity;
	private AndroidJavaObject mWindow;

	private readonly string AdndroidAdPackageName = "pand.snake.CamLab";
	private readonly string AndroidPayClassName = "pand.snake.WolLab";
	private readonly string UnityPlayerName = "com.unity3d.player.UnityPlayer";
    public static readonly bool debug = false;
	public static readonly string VIDEO_STR = "AdFree";
    public bool mainPageTemp = true;

    private bool isShowVideoIcon = false;

	/// <summary>
	/// Set by RandomMulty to 1 or 4.
	/// </summary>
	public static int gameReward = 1;
	public static string iconName = "";
	public static string largeIcon = "";
	public static bool hide = false;

	private readonly string[] blurry = {};

	private bool notLogin;

	/// <summary>
	/// Cooldown in seconds between icon offers, measured against realtimeSinceStartup by
	/// IfShowIcon.
	/// </summary>
	public static readonly float cd = 60;
	public static float lastIcon = 0;

	/// <summary>
	/// PlayerPrefs keys of the two prize counters: videos still needed for each prize bike,
	/// defaulting to 3 and 5.
	/// </summary>
	private string prefs_str1 = "prize1";
	private string prefs_str2 = "prize2";

	private readonly string PRZIE_NAME1 = "TENDER LOVE";
	private readonly string PRZIE_NAME2 = "RAGE ROVER";

	private string loadingImg1 = "loading1_icon";
	private string loadingImg2 = "loading2_icon";

	public bool startShow = false;
	public bool stopShow = false;

	public string lockIcon = "";

	private bool enterGame = true;

	/// <summary>
	/// Init only runs on the first access, so the Java calls and the callback GameObjects are set
	/// up once for each singleton.
	/// </summary>
	public static Adunion4Unity Instance
	{
		get
		{
			if(mInstance == null)
			{
				mInstance = new Adunion4Unity();
				mInstance.Init();
			}
			return mInstance;
		}

	}

	//初始化
	private void Init()
	{
		if(mAndroidAdClass == null)
			mAndroidAdClass = new AndroidJavaClass(AdndroidAdPackageName);
		if(mAndroidPayClass == null)
			mAndroidPayClass = new AndroidJavaClass(AndroidPayClassName);

		// The activity comes from UnityPlayer.currentActivity and is passed to almost every later
		// Java call, so it must be read before the init and onCreate calls below.
		if (mActivity == null) {
			using (AndroidJavaClass playerClass = new AndroidJavaClass (UnityPlayerName)) {
				mActivity = playerClass.GetStatic<AndroidJavaObject> ("currentActivity");
			}
		}

        if (mAndroidAdClass != null && mActivity != null)
            mAndroidAdClass.CallStatic("init", new object[] { mActivity });

		if(mAndroidPayClass != null && mActivity != null)
			mAndroidPayClass.CallStatic("onCreate",new object[]{mActivity});

        if (mWindow == null && mActivity != null)
        	mWindow = mActivity.Call<AndroidJavaObject> ("getWindow");        

		// The name sent to native code must match the GameObject's name, so SetHandleName runs
		// after the rename; the pay class is told its own callback name.
		GameObject callbackObj = new GameObject ();
		callbackObj.name = "AdVedioCallBack";
		SetHandleName (callbackObj.name);
		callbackObj.AddComponent<AdVedioCallBack> ();

		GameObject payCallback = new GameObject ();
		payCallback.name = "PayCallback";
		if(mAndroidPayClass != null)
			mAndroidPayClass.CallStatic ("setHandleName",new object[]{payCallback.name});
		payCallback.AddComponent<AdPayCallback> ();
	}

	private void SetHandleName(string name)
	{
		mAndroidAdClass.CallStatic("setHandleName",new object[]{mActivity,name});
	}



	/// <summary>
	/// 显示广告横幅
	/// </summary>
	/// <param name="position">广告位置</param>
	public void ShowBanner(string position)
	{
		// Skipped while the AdFree pref is nonzero.
		if(PlayerPrefs.GetInt(VIDEO_STR,0) == 0)
		{
			Debug.Log ("+++ ShowBanner: " + position);
			mAndroidAdClass.CallStatic ("showBanner", new object[] { mActivity , position });
		}
	
	}

	public void CloseBanner()
	{
		Debug.Log ("+++ CloseBanner:");
		mAndroidAdClass.CallStatic ("closeBannerAd", new object[] { mActivity });
	}

	/// <summary>
	/// 显示全屏广告
	/// </summary>
	/// <param name="type">广告标签</param>
	public void ShowFullScreenAd(string type)
	{
		if(PlayerPrefs.GetInt(VIDEO_STR,0) == 0)
		{
			Debug.Log("+++ ShowFullScreenAd: " + type);
			if(!debug)
				mAndroidAdClass.CallStatic("showFullAd",new object[]{mActivity,type});
		}
	}

	/// <summary>
	/// 播放视屏
	/// </summary>
	/// <param name="type">奖励标签</param>
	public void ShowVideoAd(string type)
	{
		Debug.Log("+++ ShowVideoAd: " + type);
		if(!debug)
			mAndroidAdClass.CallStatic("showVideo",new object[]{mActivity,type});
	}

	public void ExitGame()
	{
		if(mAndroidAdClass != null)
		{
			Debug.Log("+++ ExitGame: ");
			mAndroidAdClass.CallStatic("showExitDialog",new object[]{mActivity,"Are you sure to exit game?"});
		}
	}

		/// <summary>
	/// FB分享
	/// </summary>
	public void ShareFB()
	{
		Debug.Log("+++ ShareFB");
		mAndroidAdClass.CallStatic("shareFb",new object[]{mActivity});
	}

	/// <summary>
	/// 支付
	/// </summary>
	/// <param name="payid"></param>
	public void Pay(int payid)
	{
		Debug.Log("+++ pay id: " + payid);
		if(debug)
			AdPayCallback._id = payid;
		if(mAndroidPayClass != null)
			mAndroidPayClass.CallStatic("doCharge",new object[]{payid});
	}


	/// <summary>
	/// Charges every index of AdPayCallback.product whose name equals payStr; a name that isn't
	/// listed charges nothing.
	/// </summary>
	public void Pay(string payStr)
	{
		for(int i = 0 ; i < AdPayCallback.product.Length ; i++)
		{
			if(payStr.Equals(AdPayCallback.product[i]))
			{
				Pay(i,AdPayCallback.product[i]);
			}
		}
	}

	public void Pay(int payid,string payStr)
	{
		Debug.Log("+++ pay id: " + payid);
		Debug.Log("+++ pay str: " + payStr);
		if(debug)
		{
			AdPayCallback._id = payid;
			AdPayCallback._pay = payStr;
		}
		if(mAndroidPayClass != null)
			mAndroidPayClass.CallStatic("doCharge",new object[]{payid,payStr});
	}

	public void Toast(string msg)
	{
		Debug.Log("+++ Show Toast:" + msg);
		mAndroidAdClass.CallStatic ("showAlertDialog", new object[] { msg });
	}

	//ShowLargeIcon
	public void ShowLargeIcon(string imgName,string position,int x,int y,int w,int h)
	{//showLargeIcon
		Debug.Log("+++ ShowLargeIcon: " + imgName);
		largeIcon = imgName;
		mAndroidAdClass.CallStatic("showLargeIcon",new object[]{imgName,position,x,y,w,h});
	}

	public void HiddenLargeIcon()
	{//hiddenLargeIcon
		Debug.Log("+++ HiddenLargeIcon: ");
		mAndroidAdClass.CallStatic("hiddenLargeIcon",new object[]{});
	}

	public void ShowVideoIcon(string imgName,string position,int x,int y,int w,int h,bool animation)
	{//showVideoIcon
		Debug.Log("+++ ShowVideoIcon:" + imgName);
		isShowVideoIcon = true;
		hide = false;
		iconName = imgName;
		mAndroidAdClass.CallStatic("showVideoIcon",new object[]{imgName,position,x,y,w,h,animation});
	}
	
	public void HiddenVideoIcon()
	{//hiddenVideoIcon
		Debug.Log("+++ Hide icon");
		iconName = "";
		mAndroidAdClass.CallStatic("hiddenVideoIcon",new object[]{});
	}

	public void PartHideViideoIcon()
	{
		Debug.Log("+++ Part hide icon");
		isShowVideoIcon = false;
		mAndroidAdClass.CallStatic("hiddenVideoIcon",new object[]{});
	}

	/// <summary>
	/// Only reacts while the video icon is marked shown and only on the touch's Began phase, so a
	/// held finger is checked once. The native plugin decides whether the screen point hits the
	/// icon.
	/// </summary>
	public bool CheckInVideoIconArea()
	{
		if(!isShowVideoIcon)
			return false;
		if (Input.touchCount > 0) 
		{
			if(Input.GetTouch(0).phase == TouchPhase.Began)
			{
				float x = Input.GetTouch(0).position.x;
				float y = Input.GetTouch(0).position.y;
				bool flag = mAndroidAdClass.CallStatic<bool>("checkVideoIconClick",new object[]{x,y});
				Debug.Log("*** CheckInVideoIconArea : x: " + x + " y: " + y + "flag: " + flag);
				if(!flag && CheckPushedIconName())
				{
					HiddenVideoIcon();
				}
					
				return flag;
			}
		}
		return false;
	}

	public bool CheckPushedIconName()
	{
		// Returns true if iconName contains any entry of blurry; with blurry empty as declared,
		// this returns false.
		foreach(string name in this.blurry)
		{
			if(iconName.Contains(name))
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// notLogin is set by SetTime, so SetTime must run first for a share to happen.
	/// </summary>
	public void LoginFB()
	{
		if(notLogin)
		{
			ShareFB();
		}else
		{
			Debug.Log("+++ Had share today");
		}
	}

	public void SetTime()
	{
		Debug.Log ("+++ current day:" + DateTime.Now.Day);
	    // Compares only the day of the month, so the same day number in a later month counts as
	    // already seen.
	    if (DateTime.Now.Day != PlayerPrefs.GetInt("last_time", 0)) {
			notLogin = true;
		}
	   	PlayerPrefs.SetInt("last_time", DateTime.Now.Day);
	}

	public bool IfShowIcon()
	{
		// Example: lastIcon 0 and cd 60: at 30 s this returns false; at 61 s it returns true and
		// moves lastIcon to 61, so the next true comes after 121 s.
		if(Time.realtimeSinceStartup - lastIcon > cd)
		{
			lastIcon = Time.realtimeSinceStartup;
			return true;
		}
		else
		{
			return false;
		}
	}

	public void ShowWeaponIcon()
	{
		string str1 = "bike4_icon";
		string str2 = "bike10_icon";
		int n1 = PlayerPrefs.GetInt (prefs_str1, 3);
		int n2 = PlayerPrefs.GetInt (prefs_str2, 5);
		if (n1 >0) 
		{
			string icon = str1 + n1.ToString();
			return;
		}
		if (n2 > 0) 
		{
			string icon = str2 + n2.ToString();
		}
	}

	/// <summary>
	/// Each watched video takes one from the first counter until it reaches 0, then from the
	/// second. Only the step from 1 to 0 runs act, hides the large icon, and brings back the coin
	/// icon if one was showing. Example: prize1 unset reads 3 and is saved as 2.
	/// </summary>
	public void VideoCallback_Weapon(Action act)
	{
		int n1 = PlayerPrefs.GetInt (prefs_str1, 3);
		int n2 = PlayerPrefs.GetInt (prefs_str2, 5);
		if(n1 > 1)
		{
			PlayerPrefs.SetInt(prefs_str1,n1-1);
			Instance.ShowWeaponIcon();
		}else if(n1 == 1)
		{
			PlayerPrefs.SetInt(prefs_str1,n1-1);
			act();
			HiddenLargeIcon();
			if(iconName.Contains("coin_icon"))
			{
				ShowCoinIcon(100,20);
			}
		}else if(n2 > 1)
		{
			PlayerPrefs.SetInt(prefs_str2,n2-1);
			Instance.ShowWeaponIcon();
		}else if(n2 == 1)
		{
			PlayerPrefs.SetInt(prefs_str2,n2-1);
			act();
			HiddenLargeIcon();
			if(iconName.Contains("coin_icon"))
			{
				ShowCoinIcon(100,20);
			}
		}
	}

	/// <summary>
	/// largeIcon names the bike picture offered, so a bike4_icon picture unlocks tenderlove and
	/// anything else ragerover.
	/// </summary>
	public void ActionWeapon()
	{
		string str;
		if (largeIcon.Contains ("bike4_icon")) {
			str = "tenderlove";
		} else
			str = "ragerover";
		Singletone<PopUpController>.Instance.ShowPopUp (PopUp.ShopBikePopUp);
		Singletone<PlayerData>.Instance.CurrentBikeId = str;
		Singletone<UnlockController>.Instance.ProcessUnlockBike (NonMonoSingleton<BikesConfig>.Instance.GetBikeTemplate (str));

	}

	/// <summary>
	/// The icon number counts up as the counter counts down: prize1 at 3, 2, 1 gives p2401, p2402,
	/// p2403; prize2 at 5 down to 1 gives p2404 to p2408.
	/// </summary>
	public void ShowBikeIcon()
	{
		string str1 = "p240";
		string str2 = "p240";
		int n1 = PlayerPrefs.GetInt (prefs_str1, 3);
		int n2 = PlayerPrefs.GetInt (prefs_str2, 5);
		if (n1 > 0) 
		{
			string n = str1 + (4 - n1).ToString();
			this.ShowVideoIcon(n);
			return;
		}
		if (n2 > 0) 
		{
			string n = str2+ (9 - n2).ToString();
			ShowVideoIcon(n);
		} 
	}

	/// <summary>
	/// Like VideoCallback_Weapon but toasts how many videos remain, e.g. prize1 3 saved as 2 shows
	/// "left:2". Only the second bike's last step also hides the icon.
	/// </summary>
	public void VideoCallback_Bike(Action act)
	{
		int n1 = PlayerPrefs.GetInt (prefs_str1, 3);
		int n2 = PlayerPrefs.GetInt (prefs_str2, 5);
		if(n1 > 1)
		{
			PlayerPrefs.SetInt(prefs_str1,n1-1);
			this.Toast("The bike "+PRZIE_NAME1+" left:"+(n1-1).ToString()+" to unlock!");
			Instance.ShowBikeIcon();
		}else if(n1 == 1)
		{
			PlayerPrefs.SetInt(prefs_str1,n1-1);
			act();
		}else if(n2 > 1)
		{
			PlayerPrefs.SetInt(prefs_str2,n2-1);
			this.Toast("The bike "+PRZIE_NAME2+" left:"+(n2-1).ToString()+" to unlock!");
			Instance.ShowBikeIcon();
		}else if(n2 == 1)
		{
			PlayerPrefs.SetInt(prefs_str2,n2-1);
			act();
			HiddenVideoIcon();
		}
	}

	public void ActionBike()
	{
		string str;
		// These three names are the icons ShowBikeIcon shows while prize1 is still counting, so
		// they map to the first prize bike.
		if (iconName.Equals("p2401") || iconName.Equals("p2402") || iconName.Equals("p2403")) {
			str = "tenderlove";
		} else
			str = "ragerover";
		PartHideViideoIcon ();
		Singletone<PopUpController>.Instance.ShowPopUp (PopUp.ShopBikePopUp);
		Singletone<PlayerData>.Instance.CurrentBikeId = str;
		Singletone<UnlockController>.Instance.ProcessUnlockBike (NonMonoSingleton<BikesConfig>.Instance.GetBikeTemplate (str));
	}

	public void StartShowLoading()
	{
		startShow = true;
		stopShow = false;
	}

	public void StopShowLoading()
	{
		startShow = false;
		stopShow = true;
	}

	public void ShowLoadingImg()
	{
		if(!iconName.Contains("loading"))
		{
			Instance.ShowVideoIcon(loadingImg1);
		}else if(iconName.Equals(loadingImg1))
		{
			Instance.ShowVideoIcon(loadingImg2);
		}
	}


	/// <summary>
	/// Local now minus the epoch moved into local time, which gives seconds since the Unix epoch
	/// independent of the local offset.
	/// </summary>
	public static long ConvertDataTimeLong()
	{
		DateTime epoch = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970,1,1,0,0,0,0));
		TimeSpan ts = DateTime.Now - epoch;
		return (long)ts.TotalSeconds;
	}
	
	/// <summary>
	/// Counts from midnight 1970 on the local clock, so it runs ahead of ConvertDataTimeLong by the
	/// local UTC offset, e.g. 3600 more at UTC+1.
	/// </summary>
	public static long GetFakeServerTime()
	{
		DateTime originTime = new DateTime(1970, 1, 1);
		return (DateTime.Now - originTime).Ticks / TimeSpan.TicksPerSecond;
	}
	
	public bool IsCanShowDailyBonus()
	{
		// After seven claims (BonusDay 0 to 6) the bonus is no longer offered.
		if (PlayerPrefs.GetInt ("BonusDay",0) > 6)
			return false;
		DateTime currentTime = DateTime.Now;
		string dateTimeData = PlayerPrefs.GetString ("DateTime","");
		if (dateTimeData == "")
			return true;
		DateTime delivertime = DateTime.Parse (dateTimeData);
		// A new calendar day, or month, since the last claim allows a claim; the year isn't
		// compared.
		if (currentTime.Month != delivertime.Month || !(currentTime.Day == delivertime.Day))
			return true;
		
		return false;
	}
	
	public int GetDailyBonusDay()
	{
		return PlayerPrefs.GetInt ("BonusDay",0);
	}
	
	/// <summary>
	/// Call after granting the bonus: it stamps now and advances the day count checked by
	/// IsCanShowDailyBonus.
	/// </summary>
	public void SetDailyBonusDayAndTime()
	{
		PlayerPrefs.SetString ("DateTime", DateTime.Now.ToString());
		int n = PlayerPrefs.GetInt ("BonusDay",0);
		n++;
		PlayerPrefs.SetInt ("BonusDay",n);
	}

	public bool OnBtnClick(GameObject temp)
	{
		string name = temp.name;

		Debug.Log ("+ _ + Click "+name);
		// The three listed button names are refused (false); every other name is allowed.
		switch (name) 
		{
		case "Button - Social":
		case "Button - Syncronize":
		case "сhatButton":
			return false;

		default :
			break;
		}
		return true;
	}

	public void ShowVideoRewardDlg(string words, int coin)
	{
		
		string nt = string.Format (words+"{0}",coin);
		
		Toast(nt);
	}

	/// <summary>
	/// Callers pass y as 20; on that path, once the cooldown allows, it also offers the weapon
	/// video and chains its reward to VideoCallback_Weapon and ActionWeapon.
	/// </summary>
	public void ShowCoinIcon(int x,int y)
	{
		if(y == 20)
		{
			if(IfShowIcon())
			{
				Instance.ShowWeaponIcon();
				AdVedioCallBack.Instance.SetCallback(()=>{ Instance.VideoCallback_Weapon(()=>{ ActionWeapon();});});
			}
		}
		// Icon suffix by prize: 1500 (the default) gives coin_icon15, 2000 gives coin_icon20, any
		// other value coin_icon30.
		int prize = PlayerPrefs.GetInt("AdPrize", 1500);
		string str = "30";
		if(prize == 1500) 
		{
			str = "15";
		}
		else if(prize == 2000) 
		{
			str = "20";
		}		
		ShowVideoIcon("coin_icon"+str,"27",x,y,360,135,false);
		
	}

	/// <summary>
	/// Maps an icon name to its fixed screen position and size; exact names are tested before the
	/// coin_icon and p24 substrings, and a name matching none shows nothing.
	/// </summary>
	public void ShowVideoIcon(string imgName)
	{
		Debug.Log (Screen.width);
		if(imgName.Equals("helmet_icon"))
		{
			ShowVideoIcon(imgName,"28",100,1,360,135,false);
		}else if(imgName.Equals("head_icon"))
		{
			ShowVideoIcon(imgName,"26",95,30,380,144,false);
		}else if(imgName.Equals("body_icon"))
		{
			ShowVideoIcon(imgName,"26",95,30,382,146,false);
		}else if(imgName.Equals("legs_icon"))
		{
			ShowVideoIcon(imgName,"26",95,30,377,145,false);
		}else if(imgName.Contains("coin_icon"))
		{
			ShowVideoIcon(imgName,"27",100,20,360,135,false);
		}else if(imgName.Contains("p24"))
		{
			ShowVideoIcon(imgName,"24",85,97,315,192,false);
		}
	}

	public void ShowLargeIcon(string imgName)
	{
		if (imgName.Contains ("bike4_icon") || imgName.Contains ("bike10_icon")) 
		{
			ShowLargeIcon(imgName,"24",50,50,763,475);
		}

	}

	/// <summary>
	/// Exact name match; ClickVagueImg below matches on a substring instead.
	/// </summary>
	public bool ClickTheSDKImg(string img)
	{
		if(CheckInVideoIconArea())
		{
			return img == iconName;
		}
		return false;
	}

	public bool ClickVagueImg(string img)
	{
		if(CheckInVideoIconArea())
		{
			return iconName.Contains(img);
		}
		return false;
	}


	public void PrintChild(Transform trans)
	{
		string str = "";
		foreach (Transform tra in trans) 
		{
			str += tra.name+"\n";
		}
		Debug.Log ("+++ GameObject "+trans.name+" children:" + str);
	}


	public void PrintObjectComponents(GameObject go)
	{
        // GetComponentsInChildren includes the object's own components as well as those of its
        // children.
        Component[] components = go.GetComponentsInChildren<Component>();
        string str = "";
        foreach (Component com in components)
        {
            str += com.GetType()+"\n";
        }
        Debug.Log("+++ GameObject " + go.name + " Components:" + str);
	}

	public void HideGameObjectByName(GameObject go,string[] name)
	{
		// Only direct children are checked; deeper descendants with a listed name stay active.
		foreach (Transform tra in go.transform)
		{
			foreach(string n in name)
			{
				if(n.Equals(tra.name))
				{
					Debug.Log("+++ Hide child:" + n);
					tra.gameObject.SetActive(false);
				}
			}
		}
	}

	public void RandomMulty()
	{
		// The int overload of Range excludes the upper bound, so 1 to 10: six of ten draws give 1,
		// four give 4.
		int random = UnityEngine.Random.Range (1, 11);
		if(random < 7)
		{
			gameReward = 1;
		}else
		{
			gameReward = 4;
		}
	}

	public string SetText(string text,string value,string returnText)
	{
		if(text.Equals(value))
		{
			return returnText;
		}
		return text;
	}

	public void LockCurrentIcon()
	{
		if(iconName == "")
			Debug.Log("+++ Warning has no icon !!!");
		// Only coin icons are remembered, so ShowLockIcon can bring one back after another icon
		// replaced it.
		if(iconName.Contains("coin_icon"))
			lockIcon = iconName;
	}

	public bool ShowLockIcon()
	{
		if(lockIcon == "")
		{
			Debug.Log("+++ Waring: Lock no icon !!!");
			return false;
		}
		else
		{
			ShowVideoIcon(lockIcon);
			return true;
		}

	}

	/// <summary>
	/// Returns true on the first call only; every later call returns false.
	/// </summary>
	public bool StartEnterGame()
	{
		bool rs = this.enterGame;
		if(this.enterGame)
			this.enterGame = false;
		return rs;
	}
}
