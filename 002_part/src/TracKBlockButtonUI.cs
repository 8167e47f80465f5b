/*
 * A track block's button: the block ID it stands for and the block's picture.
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
}
