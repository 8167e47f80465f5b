/*
 * Fills in the crash panel's localized header and tip on wake. On tap it either returns to a
 * paused test drive or restarts the level, depending on whether the game is in test-drive mode.
 */
using UnityEngine;
using UnityEngine.UI;


public class DiePanel : MonoBehaviour
{
	public Text HeaderText;
	
	public Text TipText;
	
	private void Awake()
	{
		this.HeaderText.text = SA_Singleton<LocalizationController>.instance.GetLocalizedString("crashed") + "!";

		if (Singletone<GamePlayController>.Instance.IsTestDrive)
		{
			this.TipText.text = SA_Singleton<LocalizationController>.instance.GetLocalizedString("tap_to_continue");
		}
		else
		{
			this.TipText.text = SA_Singleton<LocalizationController>.instance.GetLocalizedString("tap_restart");
		}
		this.TipText.font = SA_Singleton<LocalizationController>.instance.GetFont(this.TipText);
		this.HeaderText.font = SA_Singleton<LocalizationController>.instance.GetFont(this.HeaderText);
	}
	
	/// <summary>
	/// In test drive the crash panel closes and the game pauses instead of restarting, which
	/// matches the tip text chosen in Awake.
	/// </summary>
	public void ContinueTapped()
	{
		if (Singletone<GamePlayController>.Instance.IsTestDrive)
		{
			Singletone<GameUIController>.Instance.HideDieUI();
			Singletone<GameUIController>.Instance.Pause();
		}
		else
		{
			Singletone<GameUIController>.Instance.RestartLevelImmediate();
		}
	}
}
