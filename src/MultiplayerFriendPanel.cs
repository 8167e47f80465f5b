/*
 * Shows one friend row: InitPlayer fills the name and avatar from a UM_Player, and the play button
 * passes that same player to the pot window as a friend match, so InitPlayer must run before
 * PlayClickHandler or GetPlayerID.
 */
using UnityEngine;
using UnityEngine.UI;

public class MultiplayerFriendPanel : MonoBehaviour
{
    public Text    PlayerName;
    public Image   PlayerAvatar;
    private UM_Player PlayerTpl;
    /// <summary>
    /// Names longer than this are cut to this many characters plus "..."; e.g. a 30-character name
    /// shows its first 25 characters and then the ellipsis.
    /// </summary>
    private int    PlayerNameMaxLenght = 25;

    public void InitPlayer(UM_Player mPlayer)
    {
        PlayerTpl = mPlayer;
        // In the editor the row keeps its prefab text and image.
        if(Application.isEditor)
            return;
        PlayerName.text = PlayerTpl.Name.Length > PlayerNameMaxLenght ? PlayerTpl.Name.Substring(0, PlayerNameMaxLenght) + "..." : PlayerTpl.Name;
        Texture2D img   = PlayerTpl.SmallPhoto;
        // With no photo, the prefab's own avatar sprite stays.
        if (img != null)
        {
            PlayerAvatar.sprite = Sprite.Create(img,
                                                new Rect(0, 0, img.width, img.height),
                                                new Vector2(0.5f, 0.5f));
        }
    }

    public void PlayClickHandler()
    {
        PlayClickSound();
        SingletonePrefab<MultiplayerUIController>.Instance.ShowPotPanel(PlayerTpl, MultiplayerMatchSource.friend);
    }

    private void PlayClickSound()
    {
        ESoundManager.PlaySound(GameConfig.CLICK_SOUND);
    }

    public string GetPlayerID
    {
        get
        {
            return PlayerTpl.PlayerId;
        }
    }
}
