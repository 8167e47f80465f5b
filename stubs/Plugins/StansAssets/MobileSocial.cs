// Stand-in for the Mobile Social plugin (SPFacebook, Facebook friends, SPShareUtility): a local Facebook user signed in on Login, no friends unless a test adds some, app requests kept in a list, sharing goes nowhere.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum FacebookProfileImageSize
{
	square = 0,
	small = 1,
	normal = 2,
	large = 3
}

public class SPFacebook : SA_Singleton<SPFacebook>
{
	public const string LocalUserId = "local_fb_user";

	public event Action OnInitCompleteAction = delegate { };
	public event Action<FBResult> OnAuthCompleteAction = delegate { };
	public event Action<FBResult> OnFriendsDataRequestCompleteAction = delegate { };

	private bool _IsInited;
	private bool _IsLoggedIn;
	private readonly List<FacebookUserInfo> _Friends = new List<FacebookUserInfo>();
	/// <summary>
	/// The messages of the app requests sent, in order.
	/// </summary>
	public readonly List<string> AppRequests = new List<string>();

	void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}

	public bool IsInited
	{
		get { return _IsInited; }
	}

	public bool IsLoggedIn
	{
		get { return _IsLoggedIn; }
	}

	/// <summary>
	/// The local user's id once logged in; empty before.
	/// </summary>
	public string UserId
	{
		get { return _IsLoggedIn ? LocalUserId : string.Empty; }
	}

	/// <summary>
	/// The user's friends: none, unless a test adds some.
	/// </summary>
	public List<FacebookUserInfo> friendsList
	{
		get { return _Friends; }
	}

	public List<string> friendsIds
	{
		get { return _Friends.ConvertAll(f => f.id); }
	}

	public FacebookUserInfo GetFriendById(string id)
	{
		return _Friends.Find(f => f.id == id);
	}

	public void Init()
	{
		_IsInited = true;
		OnInitCompleteAction();
	}

	public void Login()
	{
		_IsLoggedIn = true;
		OnAuthCompleteAction(new FBResult());
	}

	public void Logout()
	{
		_IsLoggedIn = false;
	}

	public void LoadFrientdsInfo(int limit)
	{
		OnFriendsDataRequestCompleteAction(new FBResult());
	}

	public void AppRequest(string message)
	{
		AppRequests.Add(message);
	}
}

public class FacebookUserInfo
{
	public readonly string id;
	public readonly string name;
	private readonly Dictionary<FacebookProfileImageSize, Texture2D> _Images = new Dictionary<FacebookProfileImageSize, Texture2D>();

	public FacebookUserInfo(string id, string name)
	{
		this.id = id;
		this.name = name;
	}

	/// <summary>
	/// Null until loaded.
	/// </summary>
	public Texture2D GetProfileImage(FacebookProfileImageSize size)
	{
		Texture2D image;
		return _Images.TryGetValue(size, out image) ? image : null;
	}

	/// <summary>
	/// Loads a blank placeholder image.
	/// </summary>
	public void LoadProfileImage(FacebookProfileImageSize size)
	{
		if (!_Images.ContainsKey(size))
		{
			_Images[size] = new Texture2D(64, 64);
		}
	}
}

public static class SPShareUtility
{
	public static void TwitterShare(string status, Texture2D texture)
	{
	}
}
