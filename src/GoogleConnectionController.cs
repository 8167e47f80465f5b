/*
 * Swaps sprites on two buttons so that the one matching the current game-service connection state
 * looks active. It refreshes at start and after each connection attempt the manager reports.
 */
using UnityEngine;
using UnityEngine.UI;

public class GoogleConnectionController : MonoBehaviour
{
	public Button GoogleOn;
	public Button GoogleOff;
	private Image GoogleOnImg;
	private Image GoogleOffImg;
	public Sprite GoogleOnActiveSprite, GoogleOnDefaultSprite, GoogleOffActiveSprite, GoogleOffDefaultSprite;

	void Start () 
	{
		// The images are cached before the first refresh and the subscription, because
		// UpdateControlState dereferences them.
		GoogleOnImg = GoogleOn.GetComponent<Image>();
		GoogleOffImg = GoogleOff.GetComponent<Image>();
		UpdateControlState();
		ST_GameServiceManager.OnConnectionAtempttDone += UpdateControlState;
	}

	void OnDestroy()
	{
		ST_GameServiceManager.OnConnectionAtempttDone -= UpdateControlState;
	}

	void UpdateControlState()
	{
		if (ST_GameServiceManager.Instance.IsConnected) 
		{
			GoogleOnImg.sprite = GoogleOnActiveSprite;
			GoogleOffImg.sprite = GoogleOffDefaultSprite;
		} 
		else 
		{
			GoogleOnImg.sprite = GoogleOnDefaultSprite;
			GoogleOffImg.sprite = GoogleOffActiveSprite;
		}
	}
}
