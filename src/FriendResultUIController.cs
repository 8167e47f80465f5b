/*
 * Shows one friend's avatar and shortened name on the map and reports clicks on the picture to the
 * MapUIController it was given.
 */
using UnityEngine;
using UnityEngine.UI;

public class FriendResultUIController : MonoBehaviour 
{
    private const int MAX_NAME_SIZE = 8;
    public Image Avatar;
    public Text Name;

    private MapUIController _MainController;

    public void SetMainController(MapUIController mapController)
    {
        _MainController = mapController;
    }

	public void SetFriendInfo(ST_FriendProgress progress)
    {
        if(progress.FBPlayer != null)
        {
            // Names longer than eight characters are cut and get "...", so "abcdefghij" shows as
            // "abcdefgh...".
            Name.text = progress.FBPlayer.name.Length > MAX_NAME_SIZE ? progress.FBPlayer.name.Substring(0, MAX_NAME_SIZE) + "..." : progress.FBPlayer.name;
            Texture2D texture = progress.FBPlayer.GetProfileImage(FacebookProfileImageSize.small);
            if (texture != null)
            {
                Avatar.sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
            }
        }

        // When both sources are set, this block runs last, so the game-service player's name and
        // photo replace the Facebook ones.
        if (progress.Player != null)
        {
			Name.text = progress.Player.Name.Length > MAX_NAME_SIZE ? progress.Player.Name.Substring(0, MAX_NAME_SIZE) + "..." : progress.Player.Name;
			Texture2D texture = progress.Player.SmallPhoto;
			// Without a photo texture, the avatar keeps its previous sprite.
			if (texture != null)
			{
				Avatar.sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
			}
        }
    }

    public void ClickOnFriendPicture()
    {
        // Clicks do nothing until SetMainController has been called.
        if(_MainController != null)
        {
            _MainController.SetActiveFriendPanel(this);
        }
    }

    public void ShowName()
    {
        Name.enabled = true;
    }

    public void HideName()
    {
        Name.enabled = false;
    }
}
