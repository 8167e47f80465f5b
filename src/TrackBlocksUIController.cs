/*
 * The TrackBlocks screen: a button for each block of the TrackBlock sheet, in the sheet's order,
 * under Content. A button opens its block's map; the back button returns to the Garage.
 */
using UnityEngine;

public class TrackBlocksUIController : MonoBehaviour
{
	public RectTransform Content;

	void Start()
	{
		foreach (TrackBlockTemplate block in NonMonoSingleton<TrackBlocksConfig>.Instance.BlocksList)
		{
			GameObject button = ResourcesManager.LoadTrackBlockButton(block.Id);
			button.transform.SetParent(Content, false);
		}
	}

	public void BackButtonClick()
	{
		ESoundManager.PlaySound(GameConfig.CLICK_SOUND);
		SA_Singleton<BlackLevelLoader>.instance.LoadLevel(Scene.Garage);
	}
}
