/*
 * Sets the race title on start. In daily mode it shows a localized day label with progress plus
 * one, so progress 0 reads as day 1; otherwise it shows the current track number.
 */
using UnityEngine;
using UnityEngine.UI;


public class RaceNameLabel : MonoBehaviour
{
	public Text TrackName;

	private void Start()
	{
		if (Singletone<GamePlayController>.Instance.IsDailyMode)
		{
			this.TrackName.text = SA_Singleton<LocalizationController>.instance.GetLocalizedString("day") + " " + (Singletone<DailyChallengeController>.Instance.GetProgress() + 1);
		}
		else
		{
			this.TrackName.text = SA_Singleton<LocalizationController>.instance.GetLocalizedString("start_track") + " " + NonMonoSingleton<TracksConfig>.Instance.CurrentTrack.TrackNumber;
		}

		this.TrackName.font = SA_Singleton<LocalizationController>.instance.GetFont(this.TrackName);
	}
}
