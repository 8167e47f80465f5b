/*
 * A track block's button: the block ID it stands for and the block's picture. A click makes the
 * block the current one and opens its map (a locked block shows its lock there).
 */
using UnityEngine;
using UnityEngine.UI;

public class TracKBlockButtonUI : MonoBehaviour
{
	public string ID;

	public Image BlockImage;

	public void SetImage(Sprite sprite)
	{
		BlockImage.sprite = sprite;
	}

	public void OnClick()
	{
		ESoundManager.PlaySound(GameConfig.CLICK_SOUND);
		Singletone<PlayerData>.Instance.CurrentTrackBlock = ID;
		SA_Singleton<BlackLevelLoader>.instance.LoadLevel(Scene.Map);
	}
}
