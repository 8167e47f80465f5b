/*
 * Keeps an account button in step with the game-service connection. When connected it shows the
 * player name and photo; otherwise it shows a platform default icon and a localized login label.
 * Awake handles the current connection state once, then subscribes to connection attempts and
 * localization changes. OnDestroy removes those subscriptions and any pending photo callback. A
 * click toggles between connecting and disconnecting, and the backgrounds swap between logged-in
 * and logged-out sprites.
 */
using UnityEngine;
using UnityEngine.UI;


public class LoginPanel : MonoBehaviour
{
	public Image AccountImage;
	
	public Image DefaultImage;
	
	public Sprite DefaultGoogleIcon;
	
	public Sprite DefaultAppleIcon;
	
	public Text ButtonText;
	
	public Image AvatarBGImage;
	
	public Image ButtonBGImage;
	
	public Sprite AvatarBGLogedInSprite;
	
	public Sprite ButtonBGLogedInSprite;
	
	public Sprite AvatarBGLogedOutSprite;
	
	public Sprite ButtonBGLogedOutSprite;
	
	private void Awake()
	{
		// Runs before subscribing, so the panel also reflects a connection made before it existed.
		this.HandleOnConnectionAtempttDone();
		this.SetLoginButtonText();
		ST_GameServiceManager.OnConnectionAtempttDone += this.HandleOnConnectionAtempttDone;
		LocalizationController.LocalizationUpdated += this.SetLoginButtonText;
	}
	
	private void OnDestroy()
	{
		// The service manager may already be gone during teardown, so both it and its player are
		// checked before the photo callback is detached.
		if (SA_Singleton<UM_GameServiceManager>.HasInstance && SA_Singleton<UM_GameServiceManager>.Instance.Player != null)
		{
			SA_Singleton<UM_GameServiceManager>.Instance.Player.BigPhotoLoaded -= this.HandleImageLoaded;
		}
		ST_GameServiceManager.OnConnectionAtempttDone -= this.HandleOnConnectionAtempttDone;
		LocalizationController.LocalizationUpdated -= this.SetLoginButtonText;
	}
	
	public void LoginButtonClickHandler()
	{
		if (Singletone<ST_GameServiceManager>.Instance.IsConnected)
		{
			this.AccountLogout();
		}
		else
		{
			this.AccountLogin();
		}
	}
	
	private void AccountLogin()
	{
		Debug.Log("+++ AccountLogin");
		Singletone<ST_GameServiceManager>.Instance.Connect();
	}
	
	private void AccountLogout()
	{
		Debug.Log("AccountLogout: " + Singletone<ST_GameServiceManager>.Instance.IsConnected);
		// Disconnect is only requested on Android; on other platforms a click while connected only
		// logs.
		if (Application.platform == RuntimePlatform.Android && Singletone<ST_GameServiceManager>.Instance.IsConnected)
		{
			Singletone<ST_GameServiceManager>.Instance.Disconnect();
		}
	}

	private void SetBackground()
	{
		if (Singletone<ST_GameServiceManager>.Instance.IsConnected)
		{
			this.AvatarBGImage.overrideSprite = this.AvatarBGLogedInSprite;
			this.ButtonBGImage.overrideSprite = this.ButtonBGLogedInSprite;
		}
		else
		{
			this.AvatarBGImage.overrideSprite = this.AvatarBGLogedOutSprite;
			this.ButtonBGImage.overrideSprite = this.ButtonBGLogedOutSprite;
		}
	}
	
	private void SetDefaultIcon()
	{
		this.AccountImage.gameObject.SetActive(false);
		this.DefaultImage.gameObject.SetActive(true);
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			this.DefaultImage.overrideSprite = this.DefaultAppleIcon;
		}
		else
		{
			this.DefaultImage.overrideSprite = this.DefaultGoogleIcon;
		}
	}
	
	private void SetPlayerIcon(Texture2D texture)
	{
		this.AccountImage.gameObject.SetActive(true);
		this.DefaultImage.gameObject.SetActive(false);
		// The sprite covers the whole texture and has a centered pivot.
		this.AccountImage.overrideSprite = Sprite.Create(texture, new Rect(0f, 0f, texture.width, texture.height), new Vector2(0.5f, 0.5f));
	}
	
	private void SetLoginButtonText()
	{
		this.ButtonText.font = SA_Singleton<LocalizationController>.instance.GetFont(this.ButtonText);
		// While connected the text is left as the player name written by the connection handler,
		// so only the logged-out label is set here; the font is refreshed either way.
		if (!Singletone<ST_GameServiceManager>.Instance.IsConnected)
		{
			this.ButtonText.text = SA_Singleton<LocalizationController>.instance.GetLocalizedString("login_google");
		}
	}
	
	private void HandleOnConnectionAtempttDone()
	{
		if (Singletone<ST_GameServiceManager>.Instance.IsConnected)
		{
			UM_Player player = SA_Singleton<UM_GameServiceManager>.Instance.Player;
			this.ButtonText.text = player.Name;
			if (player.BigPhoto != null)
			{
				this.SetPlayerIcon(player.BigPhoto);			
			}
			else
			{
				this.SetDefaultIcon();
				// Until the photo arrives the default icon stays up, and the handler listens for
				// the asynchronous load.
				player.BigPhotoLoaded += this.HandleImageLoaded;
				player.LoadBigPhoto();
			}
		}
		else
		{
			// Cleared here, then replaced by the localized login label in SetLoginButtonText
			// below.
			this.ButtonText.text = string.Empty;
			this.SetDefaultIcon();
		}
		this.SetBackground();
		this.SetLoginButtonText();
	}
	
	private void HandleImageLoaded(Texture2D texture)
	{
		// A photo that arrives after disconnection is ignored, and the handler stays attached
		// until OnDestroy. Otherwise it detaches after one delivery and applies the texture only
		// if both the texture and the image exist.
		if (Singletone<ST_GameServiceManager>.Instance.IsConnected && SA_Singleton<UM_GameServiceManager>.Instance.Player != null)
		{
			UM_Player player = SA_Singleton<UM_GameServiceManager>.Instance.Player;
			player.BigPhotoLoaded -= this.HandleImageLoaded;
			if (this.AccountImage != null && texture != null)
			{
				this.SetPlayerIcon(texture);
			}
		}
	}
}
