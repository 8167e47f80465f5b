/*
 * Shows exactly one of three menu variants at start, chosen from the gameplay mode; daily mode
 * wins if both the daily and network-race flags are set.
 */
using UnityEngine;


public class GameMenu : MonoBehaviour
{
	public GameObject NormalMenu;
	
	public GameObject DailyMenu;
	
	public GameObject MultiplayerMenu;
	
	private void Start()
	{
		this.NormalMenu.SetActive(false);
		this.DailyMenu.SetActive(false);
		this.MultiplayerMenu.SetActive(false);
		if (Singletone<GamePlayController>.Instance.IsDailyMode)
		{
			this.DailyMenu.SetActive(true);
		}
		else if (Singletone<GamePlayController>.Instance.IsNetworkRace)
		{
			this.MultiplayerMenu.SetActive(true);
		}
		else
		{
			this.NormalMenu.SetActive(true);
		}
	}
	
	/// <summary>
	/// A time scale of zero stops scaled game time.
	/// </summary>
	public void FreezeGame()
	{
		TimeManager.SetTimeScale(0f, false);
	}
}
