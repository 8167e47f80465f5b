/// <summary>
/// Holds one track's configured values and derives per-player results. Difficulty comes from
/// comparing the track's stat thresholds with the current bike, and cash comes from a finished
/// run's stars. Progress (state, stars, best time) is read from PlayerData and PlayerPrefs by Id.
/// TrackNumber is 1-based (Index + 1) and locates the owning TrackBlockTemplate, which decides
/// unlocking and first-track handling.
/// </summary>
public class TrackTemplate
{
    /// <summary>
    /// Key for the stored best time and the PlayerData track state.
    /// </summary>
    public string Id;
    public string Name;

    //Track Data
    public int Index;

    //Stars
    public int Star1Time;
    public int Star2Time; 
    public int Star3Time;

    //Cash
    public int OneStarCash;
    public int TwoStarsCash;
    public int ThreeStarsCash;
    public int DefaultCash;
    public int ThreeStarsBonus;
    public int NewRecordBonus;
  
    //Penalty
    public float CrashPenalty;
    public int MaxPenalty;

    public int AdsFreeCoins;

    public string LeaderboardId = string.Empty;

    public int TopSpeed;
    public int Grip;
    public int Acceleration;
    public int Stability;

    public TrackTemplate()
    { 
    
    }

    /// <summary>
    /// Counts how many of the four bike stats meet or exceed the track's: 4 is Easy, 2–3 Medium,
    /// 0–1 Hard. Example: a bike that beats speed, grip and stability but not acceleration scores
    /// 3, which is Medium.
    /// </summary>
    public LevelDifficulty Difficulty
    {
        get 
        {
            BikeTemplate b = NonMonoSingleton<BikesConfig>.Instance.CurrentBike;

            int score = 0;
            score += CompareStats(TopSpeed, b.CurrentStats.TopSpeed);
            score += CompareStats(Acceleration, b.CurrentStats.Acceleration);
            score += CompareStats(Grip, b.CurrentStats.Grip);
            score += CompareStats(Stability, b.CurrentStats.Stability);

            switch (score)
            {
                case 4:
                    return LevelDifficulty.Easy;
                case 3:
                case 2:
                    return LevelDifficulty.Medium;
                default:
                    return LevelDifficulty.Hard;
            }
        }
    }

    /// <summary>
    /// Equal stats count as meeting the threshold.
    /// </summary>
    private int CompareStats(int levelStat, int bikeStat)
    {
        if (bikeStat >= levelStat)
            return 1;
            return 0;
    }

    /// <summary>
    /// Starts from DefaultCash. Three stars add ThreeStarsBonus, plus NewRecordBonus when faster
    /// than the stored best; with no stored best the default 0 gives no record bonus. Each star
    /// gained above the stored State then adds its per-star cash. Example: stored 1 star and a
    /// 3-star run give dif 2, adding TwoStarsCash and ThreeStarsCash.
    /// </summary>
    public int GetTrackCash(int starsCount, float timeInTicks)
    {
        int cashAmount = DefaultCash;
        if (starsCount == 3)
        {
            cashAmount += ThreeStarsBonus;
            if (timeInTicks < BestTimeInTicks)
                cashAmount += NewRecordBonus;
        }
        
        // Stars not above the stored count earn no per-star cash.
        int dif = starsCount - (int)State;
        if (dif > 0)
        {
            switch (starsCount)
            {
                case 1:
                    cashAmount += OneStarCash;
                    break;

                case 2:
                    if(dif == 2)
                    {
                        cashAmount += OneStarCash;
                        cashAmount += TwoStarsCash;
                    }
                    else{
                        cashAmount += TwoStarsCash;
                    }

                    break;

                case 3:
                    if(dif == 3)
                    {
                        cashAmount += OneStarCash;
                        cashAmount += TwoStarsCash;
                        cashAmount += ThreeStarsCash;
                    }
                    else if(dif == 2)
                    {
                        cashAmount += TwoStarsCash;
                        cashAmount += ThreeStarsCash;
                    }
                    else
                    {
                        cashAmount += ThreeStarsCash;
                    }

                    break;
            }
        }
        return cashAmount;
    }

    /// <summary>
    /// Kept in PlayerPrefs under Id + "_BestTime"; reads 0 when nothing is stored.
    /// </summary>
    public float BestTimeInTicks
    {
        get
        {
            return UnityEngine.PlayerPrefs.GetFloat(Id + "_BestTime", 0f);
        }
        set
        {
            UnityEngine.PlayerPrefs.SetFloat(Id + "_BestTime", value);
        }
    }

    public int TrackNumber
    {
        get 
        {
            return Index + 1;
        }
    }

    /// <summary>
    /// Casts State to int both ways; negative states read as 0 stars.
    /// </summary>
    public int EarnedStars
    {
        set
        {
            State = (TrackState)value;
        }
        get
        {
            int stars = (int)State; 
            if (stars < 0)
                stars = 0;

            return stars;
        }
    }

    /// <summary>
    /// A block's first track reports Played while its stored state is Closed; the stored value is
    /// left unchanged.
    /// </summary>
    public TrackState State
    {
        get
        {
            if (Index + 1 == Block.FirstTrackIndex && Singletone<PlayerData>.Instance.GetTrackState(Id) == TrackState.Closed)
                return TrackState.Played;

            return Singletone<PlayerData>.Instance.GetTrackState(Id);
        }
        set
        {
            Singletone<PlayerData>.Instance.SetTrackState(Id, value);
        }
    }

    /// <summary>
    /// True when TrackNumber reaches or passes TracksQuantity.
    /// </summary>
    public bool IsLastLevel
    {
        get
        {
            if (TrackNumber >= NonMonoSingleton<TracksConfig>.Instance.TracksQuantity)
                return true;

            return false;
        }
    }

    public bool IsUnlocked
    {
        get
        {
            return (Block == null) ?
                false :
                 Block.IsUnlocked;
                
        }
    }

    /// <summary>
    /// Returns the first block whose inclusive FirstTrackIndex–LastTrackIndex range holds the
    /// 1-based TrackNumber, or null, which IsUnlocked treats as locked.
    /// </summary>
    public TrackBlockTemplate Block
    {
        get
        {

            foreach (TrackBlockTemplate block in NonMonoSingleton<TrackBlocksConfig>.Instance.BlocksList)
            {
                if (this.TrackNumber >= block.FirstTrackIndex && this.TrackNumber <= block.LastTrackIndex)
                    return block;
            }

            return null;
        }
    }
}
