/*
 * One outfit item in the customization list: the item ID it stands for and the item's picture.
 */
using UnityEngine;
using UnityEngine.UI;

public class CustomizationContent : MonoBehaviour
{
	public string ID;

	public Image ContentImage;

	public void SetImage(Sprite sprite)
	{
		ContentImage.sprite = sprite;
	}
}
