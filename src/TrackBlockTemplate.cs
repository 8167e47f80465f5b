/*
 * Describes a block of tracks with its unlock requirements and product data. Unlock state and
 * title are looked up on each access, and Progress returns the block's earned stars as a floored
 * percentage.
 */
using UnityEngine;

public class TrackBlockTemplate
{
    public string Id;
    public string Token;
    public int FirstTrackIndex;
    public int LastTrackIndex;
    public int StarsToOpen;
    public int Price;

    public bool IsComingSoon;


    // in-app
    public string ProductId;
    public string ProcutPrice;

    public bool IsUnlocked
    {
        get { return Singletone<UnlockController>.Instance.IsBlockUnlocked(this.Id); }
    }
    public string LocalizedTitle
    {
        get { return SA_Singleton<LocalizationController>.instance.GetLocalizedString(Token); }
    }
    public int Progress {
        get {
            int topStars = 0;
            int earnedStars = 0;
            // Both ends of the range are included, and the lookup uses i - 1, so track indices
            // here start at 1.
            for (int i = FirstTrackIndex; i <= LastTrackIndex; i++) {
                var trackTMP = NonMonoSingleton<TracksConfig>.Instance.GetTrackTemplate(i - 1);
                earnedStars += trackTMP.EarnedStars;
                topStars += GameConfig.TRACK_MAX_STARS_COUNT;
            }
            float t;

            // Also covers an empty range: 0 of 0 stars gives 100 instead of a division by zero. By
            // comparison, 4 of 9 stars gives 44.
            if (earnedStars == topStars) {
                t = 100;
            }
            else {
                t = ((float)earnedStars / (float)topStars * 100f);
            }
            return Mathf.FloorToInt(t);
        }
    }
}
