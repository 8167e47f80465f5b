/*
 * One outfit item in the customization list: the item ID it stands for and the item's picture.
 * Its button picks the item: the rider tries it on, an item not owned yet is bought for its price,
 * and the owned item is saved as the one worn in its section. When the coins are too few,
 * MoneyController opens the store, and the try-on is undone on the way back (ResetToCurrent).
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

	public void OnClick()
	{
		CustomizationTemplate tpl = SA_Singleton<CustomizationConfig>.instance.GetTemplate(ID);
		Singletone<CustomizationUIController>.Instance.UpdateCurrentPart(tpl.Type, ID);

		if (!Singletone<UnlockController>.Instance.IsCustomizationItemUnlocked(ID))
		{
			if (!Singletone<MoneyController>.Instance.PurchaseCustomization(tpl)) return;
			Singletone<UnlockController>.Instance.UnlockCustomizationtem(ID);
		}
		Singletone<PlayerData>.Instance.SetCurrentCustomization(tpl.Type, ID);
	}
}
