/*
 * Fills one leaderboard row with a shortened name, a trimmed time, a compacted rank and the
 * player's avatar. The row that belongs to the signed-in player is highlighted. The avatar is
 * retried every frame until the player's small photo exists, then polling stops until SetValues
 * resets it.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerInfoUIController : MonoBehaviour
{
	public Text playerName;
	public Text playerPosition;
	public Text playerTime;

	public Image backDefaultImage;
	public Image backHighlightImage;

	public Image playerAvatar;

	private const int MAX_NAME_SIZE = 8;
	private Sprite _defaultSprite;
	private bool _avatarUpdated;
	private UM_Player _player;

	private void Awake()
	{
		_defaultSprite = playerAvatar.sprite;
	}

	private void Update()
	{
		if (!_avatarUpdated)
		{
			UpdateAvatar();
		}
	}

	public void SetVisible(bool visible)
	{
		gameObject.SetActive(visible);
	}

	public void SetValues(string name, string time, string rank, UM_Player player)
	{
		_avatarUpdated = false;
		_player = player;
		// Names longer than eight characters become their first eight plus "...", so "Alexander"
		// becomes "Alexande...".
		playerName.text = name.Length > MAX_NAME_SIZE ? name.Substring(0, MAX_NAME_SIZE) + "..." : name;

		string strTime = time;
		if (strTime.Length > 0)
		{
			// Drops the last character of the time; an empty string passes through unchanged.
			strTime = strTime.Substring(0, strTime.Length - 1);
		}
		playerTime.text = strTime;

		// int.Parse throws on a non-numeric rank. Integer division truncates, so 1,500,000 shows
		// as "1M" and 2,345 as "2K".
		int posInt = int.Parse(rank);
		if (posInt >= 1000000)
		{
			playerPosition.text = (posInt / 1000000).ToString() + "M";
		}
		else if (posInt >= 1000)
		{
			playerPosition.text = (posInt / 1000).ToString() + "K";
		}
		else
		{
			playerPosition.text = rank;
		}

		if (name.Equals(UM_GameServiceManager.Instance.Player.Name))
		{
			SetHighlight(true);
		}
		else
		{
			SetHighlight(false);
		}
	}

	private void SetHighlight(bool bHighlighted)
	{
		if (bHighlighted)
		{
			backDefaultImage.enabled = false;
			backHighlightImage.enabled = true;
		}
		else
		{
			backDefaultImage.enabled = true;
			backHighlightImage.enabled = false;
		}
	}

	private void UpdateAvatar()
	{
		if (_player != null)
		{
			if (_player.SmallPhoto != null && !_avatarUpdated)
			{
				_avatarUpdated = true;
				playerAvatar.sprite = Sprite.Create(_player.SmallPhoto, new Rect(0.0f, 0.0f, _player.SmallPhoto.width, _player.SmallPhoto.height), new Vector2(0.5f, 0.5f));
			}
			else
			{
				playerAvatar.sprite = _defaultSprite;
			}
		}
		else
		{
			playerAvatar.sprite = _defaultSprite;
		}
	}
}
