/*
 * Shows the localized completion text for the last played track, including that track's number.
 */
using UnityEngine;

public class LabelComplete : LabelLocalizator {


	private void LocalizationUpdated()
	{
		OnLocalizationUpdate();
	}

	protected override void OnLocalizationUpdate()
	{
		base.OnLocalizationUpdate();

		string text = LocalizationController.instance.GetLocalizedString(token);

		TrackTemplate currentTrack = NonMonoSingleton<TracksConfig>.Instance.LastPlayedTrack;
		// Insert needs a translation of at least six characters; "ABCDEFGH" with track 3 becomes
		// "ABCDEF3 GH".
		MainTextFiled.text = text.Insert(6, currentTrack.TrackNumber + " ");
	}
}
