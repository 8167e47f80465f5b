/*
 * Gathers one race's figures while it runs: it keeps the top speed, counts restarts and sums bonus
 * time. CalculateFinishRaceStats then turns the finish time into stars, cash, track state and best
 * time. That call also unlocks achievements, sends analytics and a track-finished message,
 * refreshes unlocks and increments the ride number. Each call pays out the cash again.
 */
using UnityEngine;
using SA.Foundation.Templates;

public class ST_RaceStats
{
    private float _MaxSpeed;
    public string MaxSpeedString
    {
        // Scales the stored speed by 7 and floors it: 10.5 becomes "73".
        get { return Mathf.FloorToInt(_MaxSpeed * 7).ToString(); }
    }

    private int _PenaltyTimeLoss;
    public string PenaltyTimeLossString
    {
        get { return _PenaltyTimeLoss.ToString(); }
    }

    private float _BonusTime;
    public string BonusTimeString
    {
        get { return string.Format("{0:f2}", _BonusTime); }
    }

    private bool _IsNewRecord;
    public bool IsNewRecord
    {
        get { return _IsNewRecord; }   
    }

    private int _EarnedCash;
    public int EarnedCash
    {
        get { return _EarnedCash; }
    }

    private int _EarnedStars;
    public int EarnedStars
    {
        get { return _EarnedStars; }
    }

    public void RegisterSpeed(float speed)
    {
        if (speed > _MaxSpeed)
        {
            _MaxSpeed = speed;
        }
    }

    public void RegisterRestart()
    {
        _PenaltyTimeLoss++;
    }

    public void RegisterBonusTime(float time)
    {
        _BonusTime += time;
    }

    public void CalculateFinishRaceStats()
    {
        var trackTmp = NonMonoSingleton<TracksConfig>.Instance.CurrentTrack;

        _EarnedStars = GetStarsCount(trackTmp);
        // Only a full-star finish unlocks achievements, with a second one on track 90.
        if (_EarnedStars == GameConfig.TRACK_MAX_STARS_COUNT)
        {
            Singletone<ST_GameServiceManager>.Instance.UnlockAchievement(ST_GameServiceManager.Champion_Achievment);
            if (trackTmp.TrackNumber == 90)
            {
                Singletone<ST_GameServiceManager>.Instance.UnlockAchievement(ST_GameServiceManager.HelRider_Achievment);
            }
        }

        // Takes the star count computed above as input, so it must come after it.
        _EarnedCash = trackTmp.GetTrackCash(_EarnedStars, RaceTimer.Instance.GetTimeInTicks());
        
		Singletone<MoneyController>.Instance.AddMoney(_EarnedCash, ST_MoneyRewardType.Race);

        // The track's state only rises: a track at 2 stars finished with 1 keeps 2.
        if (_EarnedStars >= (int)trackTmp.State)
        {
            trackTmp.State = (TrackState)_EarnedStars;
        }

		// A stored best of 0 means there is none yet, so the first finish always counts as a
		// record.
		if (trackTmp.BestTimeInTicks == 0 || RaceTimer.Instance.GetTimeInTicks() < trackTmp.BestTimeInTicks)
        {
            trackTmp.BestTimeInTicks = (float)RaceTimer.Instance.GetTimeInTicks();
            _IsNewRecord = true;
        }

        ST_AnalyticManager.SendEvent("Track " + trackTmp.TrackNumber
            , "End " + Singletone<GamePlayController>.Instance.Stats.EarnedStars + " stars"
            , Singletone<PlayerData>.Instance.CurrentBikeId + "_" + Singletone<PlayerData>.Instance.GetBikeLevel(Singletone<PlayerData>.Instance.CurrentBikeId).ToString());
        
        var wsMessage = new WS_TrackFinished(RaceTimer.Instance.GetCurrentGlobalTimeInMilliSec(), trackTmp.TrackNumber);
        wsMessage.Send();

        Singletone<UnlockController>.Instance.UpdateState();


        SessionManager.IncrementRideNumber();
    }

    public string TimeToNextStartString
    {
        get
        {
            var template = NonMonoSingleton<TracksConfig>.Instance.GetTrackTemplate(Application.loadedLevelName);
            float currentTime = RaceTimer.Instance.GetCurrentGlobalTime();

            // Uses the same bands as GetStarsCount and looks the track up by loaded scene name.
            // The result is how far the time lies past the star limit just below it: with limits
            // 30, 40 and 50, a time of 33.456 gives "3.46" and 45 gives "5.00".
            if (currentTime <= template.Star3Time)
            {
                return "0";
            }

            if (currentTime > template.Star3Time && currentTime <= template.Star2Time)
            {
                return string.Format("{0:f2}", (currentTime - template.Star3Time));
            }

            if (currentTime > template.Star2Time && currentTime <= template.Star1Time)
            {
                return string.Format("{0:f2}", (currentTime - template.Star2Time));
            }

            return string.Format("{0:f2}", (currentTime - template.Star1Time));
        }
    }


    /// <summary>
    /// Limits are checked from the 3-star time upward. With limits of 30, 40 and 50 seconds, a time
    /// of 45 gives 1 star and anything over 50 gives 0.
    /// </summary>
    private int GetStarsCount(TrackTemplate Track)
    {
		float currentTime = RaceTimer.Instance.GetCurrentGlobalTime();
        if (currentTime <= Track.Star3Time)
        {
            return 3;
        }
        
        if (currentTime > Track.Star3Time && currentTime <= Track.Star2Time)
        {
            return 2;
        }
        
        if (currentTime > Track.Star2Time && currentTime <= Track.Star1Time)
        {
            return 1;
        }
        
       return 0;
    }

}
