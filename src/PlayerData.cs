/*
 * Keeps the player's saved progress, settings and one-off flags, and serves them to the rest of
 * the game through one MonoBehaviour whose object survives scene loads. Every persisted value goes
 * through the single `_DataLoader` key-value store. Keys are either fixed constants or a constant
 * prefix joined with an id such as a bike, track, offer, tutorial type or participant. Most
 * getters return a fallback when the key is absent, and most setters write straight through. Some
 * boolean flags are presence-only: the key existing means true. A few setters also act on other
 * systems, such as win streaks, tutorial UI, the garage-change event and helmet rewards.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Other code reaches this class through its Singletone base, in the same way it calls
/// Singletone&lt;InventoryController&gt;.Instance. Apart from a handful of session fields, all
/// state lives in the loader, so property reads cost a storage lookup each time.
/// </summary>
public class PlayerData : Singletone<PlayerData>
{
    /// <summary>
    /// The string values, not the constant names, are what get written to storage. Several
    /// constants hold text that differs from their names, such as TUTORIAL_ENDED and REPLAY_STATE.
    /// Changing a value orphans data that is already saved under the old key.
    /// </summary>
    const string PLAYER_LEVEL = "PLAYER_LEVEL";
    const string CURRENT_MOTO_NAME = "CURRENT_MOTO_NAME";
    /// <summary>
    /// Used as a prefix: GetBikeLevel and SetBikeLevel append the bike id, so each bike gets its
    /// own level key.
    /// </summary>
    const string CURRENT_BIKE_LEVEL = "CURRENT_BIKE_LEVEL";
    const string MENU_MOTO_NAME = "MENU_MOTO_NAME";
    const string MUSIC_VOLUME = "MUSIC_VOLUME";
    const string GYRO_SENSIVITY = "GYRO_SENSIVITY";
    const string SOUND_VOLUME = "SOUND_VOLUME";
    const string MAIN_MENU_STATE = "MAIN_MENU_STATE";
    const string TUTORIAL_ENDED = "TUTORIAL";
    const string TUTORIAL_MULTIPLAYER_STATE = "TUTORIAL_MULTIPLAYER_STATE";
    const string HELM_INFO = "HELM_INFO";
    const string CASH = "CASH";
    const string FAME = "FAME";
    const string VERSION_REWARD = "VERSION_REWARD";
    const string CUSTOMIZATION = "CUSTOMIZATION";
    const string BIKE_CUSTOMIZATION = "BIKE_CUSTOMIZATION";
    const string CONTROL_TYPE = "CONTROL_TYPE";

    const string LANG_CODE = "LANG_CODE";
    const string SESSION_COUNTER = "SESSION_COUNTER";
    const string ALL_COINS_COUNTER = "ALL_COINS_COUNTER";
    const string CURRENT_SESSION_COUNTER = "CURRENT_SESSION_COUNTER";
    const string GHOST_DATA_BUNDLE = "GHOST_DATA_BUNDLE";

    const string CURRENT_UPGRADE = "CURRENT_UPGRADE";
    /// <summary>
    /// Prefix joined with a block id by IsBlockUnlocked and UnlockBlock. CURRENT_TRACK_BLOCK below
    /// is a separate single key.
    /// </summary>
    const string TRACK_BLOCK = "TRACK_BLOCK";
    const string CURRENT_TRACK_BLOCK = "CURRENT_TRACK_BLOCK";
    const string CURRENT_TRACK_BLOCK_INDEX = "CURRENT_TRACK_BLOCK_INDEX";
    const string RIDER_HELMET_PROTECTION_STATE = "RIDER_HELMET_PROTECTION_STATE";
    const string WAS_UNSUCCESSFUL_PURCHASE = "WAS_UNSUCCESSFUL_PURCHASE";
    /// <summary>
    /// Ends with an underscore because it is a prefix joined with an offer id in SetOfferDate and
    /// GetOfferDate.
    /// </summary>
    const string SPECIAL_OFFER_TIME = "SPECIAL_OFFER_TIME_";
    const string LAST_LOTTERY_DATE = "LAST_LOTTERY_DATE";
    const string LOTTERY_WAS_RESTORED = "LOTTERY_WAS_RESTORED";
    /// <summary>
    /// Prefix joined with a TutorialType member name, so renaming an enum member changes which key
    /// is checked.
    /// </summary>
    const string TUTOR_POINT = "TUTOR_POINT";
    const string GARAGE_STATE = "GARAGE_STATE";
    const string NEWEST_TRACK = "NEWEST_TRACK";
    const string LAST_PLAYED_TRACK = "LAST_PLAYED_TRACK";
    const string WAS_FIRST_DROP = "FIRST_DROP";
    const string NEED_UPGRADE_POPUP_SHOWED = "NEED_UPGRADE_POPUP_SHOWED";
    const string NEED_UPGRADE_INFO_FINISHED = "NEED_UPGRADE_INFO_FINISHED";
    const string LAST_ENTER_DATE = "LAST_ENTER_DATE";
    const string TOUCH_SENSE = "TOUCH_SENSE";
    const string SHADOWS_STATE = "SHADOWS_STATE";
    const string REPLAY_STATE = "EVERYPLAY_STATE";
    const string WAS_FIRST_OUTFIT_CLICK = "WAS_FIRST_OUTFIT_CLICK";
    const string WAS_FIRST_PURCHASE = "WAS_FIRST_PURCHASE";
    const string PURCHASE_COUNT = "PURCHASE_COUNT";
    const string STARS_COUNT = "STARS_COUNT";
    /// <summary>
    /// Fame reads and writes this key, not the FAME constant above.
    /// </summary>
    const string USER_FAME = "USER_FAME";
    const string TEST_DRIVE_RECORD_X = "TEST_DRIVE_RECORD_X";
    const string TEST_DRIVE_RECORD_Y = "TEST_DRIVE_RECORD_Y";
    const string TEST_DRIVE_RECORD_SIGN = "TEST_DRIVE_RECORD_SIGN";
    //daily bonus
    const string LAST_CLAIM_DAY = "LAST_CLAIM_DAY";
    const string NEXT_CLAIM_DAY = "NEXT_CLAIM_DAY";
    const string LAST_CHALLENGE_DATE = "LAST_CHALLENGE_DATE";
    const string DAILY_BONUS_PROGRESS = "DAILY_BONUS_PROGRESS";
    const string DAILY_BONUS_MAX_STRICK = "DAILY_BONUS_MAX_STRICK";
    const string DAILY_BONUS_BIKE = "DAILY_BONUS_BIKE";
    const string DAILY_CHALLENGE_PROGRESS = "DAILY_CHALLENGE_PROGRESS";
    const string DAILY_CHALLENGE_PROGRESS_EFFORTS = "DAILY_CHALLENGE_PROGRESS_EFFORTS";
    const string DAILY_CHALLENGE_PROGRESS_COUNTER = "DAILY_CHALLENGE_PROGRESS_COUNTER";
    const string INTERSRISIAL_DISABLED_KEY = "INTERSRISIAL_DISABLED_KEY";
    private const string SHADOWS_SETTING_KEY = "SHADOWS_SETTING_KEY";
    private const string LAST_GAME_CONFIG = "LAST_GAME_CONFIG";
    private const string FACEBOOK_LOGINED = "FACEBOOK_LOGINED";
    const string MULTIPLAYER_GAME = "MULTIPLAYER_GAME";
    const string LAST_PLAYED_MULTIPLAYER_TRACK = "LAST_PLAYED_MULTIPLAYER_TRACK";
    const string MULTIPLAYER_EFFORTS = "MULTIPLAYER_EFFORTS";
    /// <summary>
    /// The WINS_KEY and LOOSES_KEY constants are per-participant prefixes joined with a player id.
    /// The *_ALL keys hold the local player's totals.
    /// </summary>
    const string MULTIPLAYER_WINS_KEY = "MULTIPLAYER_WINS_KEY";
    const string MULTIPLAYER_LOOSES_KEY = "MULTIPLAYER_LOOSES_KEY";
    const string MULTIPLAYER_WINS_ALL = "MULTIPLAYER_WINS_ALL";
    const string MULTIPLAYER_LOOSES_ALL = "MULTIPLAYER_LOOSES_ALL";
    const string MULTIPLAYER_COINS_ALL = "MULTIPLAYER_COINS_ALL";
    const string MULTIPLAYER_BEST_STREAK = "MULTIPLAYER_BEST_STREAK";
    const string MULTIPLAYER_CURRENT_STREAK = "MULTIPLAYER_CURRENT_STREAK";
    /// <summary>
    /// Prefix joined with a bike id, counting multiplayer uses of each bike.
    /// </summary>
    const string MULTIPLAYER_BIKE_COUNTER = "MULTIPLAYER_BIKE_COUNTER";
    const string UNIQUE_OFFER_ID = "UNIQUE_OFFER_ID";

    /// <summary>
    /// The only storage backend. Every persisted read and write goes through this instance, and the
    /// DataLoader property exposes the same object.
    /// </summary>
    IPlayerDataLoader _DataLoader = new AntiCheatToolkitPrefs();
    /// <summary>
    /// These return-to-screen flags live only in memory. They start false whenever this object is
    /// created and are never written to storage.
    /// </summary>
    bool _userReturnedFromMap = false;
    bool _userReturnedToCustomization = false;
    bool _userReturnedToUpgrades = false;
    bool _userReturnedToChooseBike = false;
    bool _userReturnedToMultiplayer = false;
    bool _userReturnedToSofa = false;
    bool _wasBadPurchase = false;
    /// <summary>
    /// Acts as a cache only; the PlayerLevel getter overwrites it on every read.
    /// </summary>
    int _playerLevel = 1;
    /// <summary>
    /// Not persisted. PendingMatchesIDs hands out this same list, so callers add and remove entries
    /// on it directly.
    /// </summary>
    List<string> _pendingMatchesIDs = new List<string>();

    /// <summary>
    /// Cached copies that the matching getters refresh from storage on each read. They matter only
    /// when a key is absent, as with GyroSens.
    /// </summary>
    string _currentMotoName;
    string _menuMotoName;
    string _currentMultiplyerMotoName;
    float musicValue;
    /// <summary>
    /// Returned by GyroSensivity when no value is stored, so the fallback is 5 until a value has
    /// been set in this session.
    /// </summary>
    float GyroSens = 5;
    float soundValue;
    int mainMenuState;
    /// <summary>
    /// Backing field for TutorType. It is held in memory only and is not saved.
    /// </summary>
    TutorialType _tutorType;
    static Action bto;
    /// <summary>
    /// Starts as a no-op delegate, so the GarageState setter can invoke it without a null check
    /// even when nothing has subscribed.
    /// </summary>
    public Action GarageStateChanged = () => { };

    void Awake()
    {
        // Keeps this GameObject alive across scene changes, so the in-memory flags and the
        // pending-match list persist for the whole run.
        DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// Picks the offer variant once and then keeps it. The int overload of Random.Range excludes
    /// its maximum, so the stored id is 1, 2, 3 or 4. Later calls return the stored value, so one
    /// save always sees the same variant.
    /// </summary>
    int GetUniqueOfferID()
    {
        if (!_DataLoader.HasKey(UNIQUE_OFFER_ID))
        {
            _DataLoader.SetInt(UNIQUE_OFFER_ID, UnityEngine.Random.Range(1, 5));
        }
        return _DataLoader.GetInt(UNIQUE_OFFER_ID);
    }

    /// <summary>
    /// Maps the stored offer id to a discount percentage: 1 gives 0, 2 gives 30, 3 gives 50 and 4
    /// gives 70. Any other stored value also gives 0.
    /// </summary>
    public int GetOfferDiscountByID()
    {
        int result = 0;
        switch (GetUniqueOfferID())
        {
            case 1:
                result = 0;
            break;

            case 2:
                result = 30;
            break;

            case 3:
                result = 50;
            break;

            case 4:
                result = 70;
            break;

            default:
                result = 0;
            break;
        }
        return result;
    }

    /// <summary>
    /// Builds a suffix from the discount. For example, id 3 gives discount 50 and so
    /// "_discount_50", while id 1 gives discount 0 and so an empty string.
    /// </summary>
    public string GetOfferNameSpecificator()
    {
        string result = string.Empty;
        int discount = GetOfferDiscountByID();
        if (discount != 0)
        {
            result = "_discount_" + discount.ToString();
        }
        return result;
    }

    /// <summary>
    /// Saves the date with DateTime.ToString(), which uses the current culture and drops fractional
    /// seconds. GetOfferDate parses it back with DateTime.Parse, so both calls must run under a
    /// culture that reads the same format.
    /// </summary>
    public void SetOfferDate(string offerID, DateTime currentDate)
    {
        _DataLoader.SetString(SPECIAL_OFFER_TIME + offerID, currentDate.ToString());
    }

    /// <summary>
    /// When no date has been stored for this offer id, the result is default(DateTime), which is
    /// DateTime.MinValue. Callers can use that value to mean the offer has never been seen.
    /// </summary>
    public DateTime GetOfferDate(string offerID)
    {
        if (_DataLoader.HasKey(SPECIAL_OFFER_TIME + offerID))
        {
            return DateTime.Parse(_DataLoader.GetString(SPECIAL_OFFER_TIME + offerID));
        }
        return default(DateTime);
    }

    /// <summary>
    /// Starts from the first configured bike and switches only on a strictly higher counter, so
    /// ties keep the earlier bike in list order. If no counters are stored, the first bike's name
    /// comes back. BikesList must hold at least one entry because index 0 is read first.
    /// </summary>
    public string GetFavouriteMultiplayerBikeName()
    {
        string resultBikeID = NonMonoSingleton<BikesConfig>.Instance.BikesList[0].Id;
        foreach (var b in NonMonoSingleton<BikesConfig>.Instance.BikesList)
        {
            if (GetMultiplayerBikeCounter(b.Id) > GetMultiplayerBikeCounter(resultBikeID))
                resultBikeID = b.Id;
        }

        return NonMonoSingleton<BikesConfig>.Instance.GetBikeTemplate(resultBikeID).Name;
    }

    /// <summary>
    /// Returns the per-bike multiplayer use count, or 0 when the bike has never been counted.
    /// </summary>
    public int GetMultiplayerBikeCounter(string bikeID)
    {
        if (_DataLoader.HasKey(MULTIPLAYER_BIKE_COUNTER + bikeID))
        {
            return _DataLoader.GetInt(MULTIPLAYER_BIKE_COUNTER + bikeID);
        }
        return 0;
    }

    /// <summary>
    /// Counts against the bike that BikesConfig reports as current, not the CurrentBikeId stored
    /// here. For example, a bike counted 2 times becomes 3.
    /// </summary>
    public void IncreaseCurrentMultiplayerBikeCounter()
    {
        string bikeID = NonMonoSingleton<BikesConfig>.Instance.CurrentBike.Id;
        int counter = GetMultiplayerBikeCounter(bikeID);
        counter += 1;
        _DataLoader.SetInt(MULTIPLAYER_BIKE_COUNTER + bikeID, counter);
    }

    /// <summary>
    /// Current run of consecutive multiplayer wins. The MultiplpayerWins setter raises it and the
    /// MultiplpayerLosses setter clears it.
    /// </summary>
    public int MultiplpayerCurrentWinStreak
    {
        get 
        {
            if (_DataLoader.HasKey(MULTIPLAYER_CURRENT_STREAK))
            {
                return _DataLoader.GetInt(MULTIPLAYER_CURRENT_STREAK);
            }
            return 0;
        }
        set
        {
            _DataLoader.SetInt(MULTIPLAYER_CURRENT_STREAK, value);
        }
    }

    /// <summary>
    /// Highest streak reached so far. It is raised only by the MultiplpayerWins setter when the
    /// current streak passes it.
    /// </summary>
    public int MultiplpayerBestWinStreak{
        get 
        {
            if (_DataLoader.HasKey(MULTIPLAYER_BEST_STREAK))
            {
                return _DataLoader.GetInt(MULTIPLAYER_BEST_STREAK);
            }
            return 0;
        }
        set
        {
            _DataLoader.SetInt(MULTIPLAYER_BEST_STREAK, value);
        }
    }

    /// <summary>
    /// Running multiplayer coin total, 0 until first saved.
    /// </summary>
    public int MultiplpayerCoinsEarned{
        get 
        {
            if (_DataLoader.HasKey(MULTIPLAYER_COINS_ALL))
            {
                return _DataLoader.GetInt(MULTIPLAYER_COINS_ALL);
            }
            return 0;
        }
        set
        {
            //save coins
            _DataLoader.SetInt(MULTIPLAYER_COINS_ALL, value);
        }

    }

    /// <summary>
    /// Total multiplayer wins. Assigning this property counts as one win whatever value is passed.
    /// </summary>
    public int MultiplpayerWins
    {
        get 
        {
            if (_DataLoader.HasKey(MULTIPLAYER_WINS_ALL))
            {
                return _DataLoader.GetInt(MULTIPLAYER_WINS_ALL);
            }
            return 0;
        }
        set
        {
            //increase winstreak 
            MultiplpayerCurrentWinStreak += 1;
            //check top winstreak
            if (MultiplpayerCurrentWinStreak > MultiplpayerBestWinStreak)
            {
                MultiplpayerBestWinStreak = MultiplpayerCurrentWinStreak;
            }
            //save wins 
            _DataLoader.SetInt(MULTIPLAYER_WINS_ALL, value);
        }
    }

    /// <summary>
    /// Total multiplayer losses. Assigning it, with any value, first resets the current win streak
    /// to 0 and then stores the total.
    /// </summary>
    public int MultiplpayerLosses
    {
        get 
        {
            if (_DataLoader.HasKey(MULTIPLAYER_LOOSES_ALL))
            {
                return _DataLoader.GetInt(MULTIPLAYER_LOOSES_ALL);
            }
            return 0;
        }
        set
        {
            //flush winstreak 
            MultiplpayerCurrentWinStreak = 0;
            _DataLoader.SetInt(MULTIPLAYER_LOOSES_ALL, value);
        }
    }

    /// <summary>
    /// True only when the stored int is above 0. The setter always writes 1 or 0, so the flag can
    /// be cleared again.
    /// </summary>
    public bool LotteryWasRestored
    {
        get
        {
            if (_DataLoader.GetInt(LOTTERY_WAS_RESTORED) > 0)
            {
                return true;
            }
            else
                return false;
        }
        set
        {
            if (value)
            {
                _DataLoader.SetInt(LOTTERY_WAS_RESTORED, 1);
            }
            else
            {
                _DataLoader.SetInt(LOTTERY_WAS_RESTORED, 0);
            }
        }
    }

    /// <summary>
    /// Reads through the DataLoader property, which is the same instance as _DataLoader. It has the
    /// same culture-dependent string round trip as the offer dates, and falls back to
    /// DateTime.MinValue.
    /// </summary>
    public DateTime LastLotteryDate
    {
        get
        {
            if (_DataLoader.HasKey(LAST_LOTTERY_DATE))
            {
                return DateTime.Parse(DataLoader.GetString(LAST_LOTTERY_DATE));
            }
            else
                return default(DateTime);
        }
        set
        {
            _DataLoader.SetString(LAST_LOTTERY_DATE, value.ToString());
        }
    }

    /// <summary>
    /// Stored as 1 or 0. Both a missing key and a stored 0 read as false.
    /// </summary>
    public bool MultiplayerGame
    {
        get 
        {
            if (_DataLoader.HasKey(MULTIPLAYER_GAME) && _DataLoader.GetInt(MULTIPLAYER_GAME) > 0)
            {
                return true;
            }
            else
                return false;
        }
        set 
        {
            if (value == true)
            {
                _DataLoader.SetInt(MULTIPLAYER_GAME, 1);
            }
            else
                _DataLoader.SetInt(MULTIPLAYER_GAME, 0);
        }
    }

    /// <summary>
    /// Presence flag: true once the key exists. Assigning false writes nothing and does not remove
    /// the key, so the flag can never go back to false. DailyBonusBike, HelmInfoShowed,
    /// WasFirstOutfitClick and WasFirstPurchase work the same way.
    /// </summary>
    public bool FacebookWasLogined
    {
        get
        {
            return _DataLoader.HasKey(FACEBOOK_LOGINED);
        }
        set
        {
            if(value)
            {
                _DataLoader.SetInt(FACEBOOK_LOGINED, 1);
            }
        }
    }

    public bool DailyBonusBike
    {
        get
        {
            return _DataLoader.HasKey(DAILY_BONUS_BIKE);
        }
        set
        {
            if (value)
            {
                _DataLoader.SetInt(DAILY_BONUS_BIKE, 1);
            }
        }
    }
    /// <summary>
    /// The daily bonus counters below each read 0 until first written, and their setters store the
    /// value unchecked.
    /// </summary>
    public int LastClaimDay
    {
        get
        {
            if (_DataLoader.HasKey(LAST_CLAIM_DAY))
            {
                return _DataLoader.GetInt(LAST_CLAIM_DAY);
            }
            return 0;
        }
        set
        {
            _DataLoader.SetInt(LAST_CLAIM_DAY, value);
        }
    }

    public int NextClaimDay
    {
        get
        {
            if (_DataLoader.HasKey(NEXT_CLAIM_DAY))
            {
                return _DataLoader.GetInt(NEXT_CLAIM_DAY);
            }
            return 0;
        }
        set
        {
            _DataLoader.SetInt(NEXT_CLAIM_DAY, value);
        }
    }

    public int DailyBonusMaxStrick
    {
        get
        {
            if (_DataLoader.HasKey(DAILY_BONUS_MAX_STRICK))
            {
                return _DataLoader.GetInt(DAILY_BONUS_MAX_STRICK);
            }
            return 0;
        }
        set
        {
            _DataLoader.SetInt(DAILY_BONUS_MAX_STRICK, value);
        }
    }

    public int DailyBonusProgress
    {
        get
        {
            if (_DataLoader.HasKey(DAILY_BONUS_PROGRESS))
            {
                return _DataLoader.GetInt(DAILY_BONUS_PROGRESS);
            }
            return 0;
        }
        set
        {
            _DataLoader.SetInt(DAILY_BONUS_PROGRESS, value);
        }
    }

    /// <summary>
    /// Unlike the neighbouring counters, a missing key yields GameConfig.DAILY_CHALLENGE_EFFORTS
    /// rather than 0, so a fresh save starts with the full allowance.
    /// </summary>
    public int DailyChallengeProgressEfforts
    {
        get
        {
            if (_DataLoader.HasKey(DAILY_CHALLENGE_PROGRESS_EFFORTS))
            {
                return _DataLoader.GetInt(DAILY_CHALLENGE_PROGRESS_EFFORTS);
            }
            return GameConfig.DAILY_CHALLENGE_EFFORTS;
        }
        set
        {
            _DataLoader.SetInt(DAILY_CHALLENGE_PROGRESS_EFFORTS, value);
        }
    }

    public int DailyChallengeCurrentProgressCounter
    {
        get
        {
            if (_DataLoader.HasKey(DAILY_CHALLENGE_PROGRESS_COUNTER))
            {
                return _DataLoader.GetInt(DAILY_CHALLENGE_PROGRESS_COUNTER);
            }
            return 0;
        }
        set
        {
            _DataLoader.SetInt(DAILY_CHALLENGE_PROGRESS_COUNTER, value);
        }
    }

    public int DailyChallengeProgress
    {
        get
        {
            if (_DataLoader.HasKey(DAILY_CHALLENGE_PROGRESS))
            {
                return _DataLoader.GetInt(DAILY_CHALLENGE_PROGRESS);
            }
            return 0;
        }
        set
        {
            _DataLoader.SetInt(DAILY_CHALLENGE_PROGRESS, value);
        }
    }



    /// <summary>
    /// Stored and parsed as a culture-dependent string, like LastLotteryDate. It returns
    /// DateTime.MinValue before the first challenge.
    /// </summary>
    public DateTime LastChallengeDate
    {
        get
        {
            if (_DataLoader.HasKey(LAST_CHALLENGE_DATE))
            {
                return DateTime.Parse(DataLoader.GetString(LAST_CHALLENGE_DATE));
            }
            else
                return default(DateTime);
        }
        set
        {
            _DataLoader.SetString(LAST_CHALLENGE_DATE, value.ToString());
        }
    }

    /// <summary>
    /// Marks a tutorial step by writing the key TUTOR_POINT plus the enum name. IsTutorPointReached
    /// checks only that the key exists.
    /// </summary>
    public void ReachTutorPoint(TutorialType type)
    {
        _DataLoader.SetInt(TUTOR_POINT + type.ToString(), 1);
    }

    /// <summary>
    /// Held only in memory, so it resets to the enum's default value when the app restarts.
    /// </summary>
    public TutorialType TutorType
    {
        set
        {
            _tutorType = value;
        }
        get
        {
            return _tutorType;
        }
    }

    public bool HelmInfoShowed
    {
        get
        {
            return _DataLoader.HasKey(HELM_INFO);
        }
        set
        {
            if (value)
            {
                _DataLoader.SetInt(HELM_INFO, 1);
            }
        }
    }
    /// <summary>
    /// No HasKey check here, so a missing key yields whatever the loader's GetInt returns for it.
    /// StarsCount and Fame read the same way.
    /// </summary>
    public int PurchaseCount
    {
        get
        {
            return _DataLoader.GetInt(PURCHASE_COUNT);
        }
        set
        {
            _DataLoader.SetInt(PURCHASE_COUNT, value);
        }
    }

    public int StarsCount
    {
        get
        {
            return _DataLoader.GetInt(STARS_COUNT);
        }
        set
        {
            _DataLoader.SetInt(STARS_COUNT, value);
        }
    }

    public int Fame
    {
        get
        {
            return _DataLoader.GetInt(USER_FAME);
        }
        set
        {
            _DataLoader.SetInt(USER_FAME, value);
        }
    }

    public bool WasFirstOutfitClick
    {
        get
        {
            return _DataLoader.HasKey(WAS_FIRST_OUTFIT_CLICK);
        }
        set
        {
            if (value)
            {
                _DataLoader.SetInt(WAS_FIRST_OUTFIT_CLICK, 1);
            }
        }
    }

    public bool WasFirstPurchase
    {
        get
        {
            return _DataLoader.HasKey(WAS_FIRST_PURCHASE);
        }
        set
        {
            if (value)
            {
                _DataLoader.SetInt(WAS_FIRST_PURCHASE, 1);
            }
        }
    }

    /// <summary>
    /// Saved as the enum's integer value, so reordering MultiplayerTutorialState members would
    /// change what existing saves mean. A missing key means NotStarted.
    /// </summary>
    public MultiplayerTutorialState TutorialMultiplayerState
    {
        get
        {
            if (_DataLoader.HasKey(TUTORIAL_MULTIPLAYER_STATE))
            {
                return (MultiplayerTutorialState)_DataLoader.GetInt(TUTORIAL_MULTIPLAYER_STATE);
            }

            return MultiplayerTutorialState.NotStarted;
        }

        set
        {
            _DataLoader.SetInt(TUTORIAL_MULTIPLAYER_STATE, (int)value);
        }
    }

    /// <summary>
    /// Presence flag. Each assignment of true writes the flag and also grants 3 helmets through
    /// InventoryController, so assigning true twice grants 6.
    /// </summary>
    public bool TutorialEnded
    {
        get
        {
            return _DataLoader.HasKey(TUTORIAL_ENDED);
        }
        set
        {
            if (value)
            {
                _DataLoader.SetInt(TUTORIAL_ENDED, 1);
                Singletone<InventoryController>.Instance.AddItemQuantity(ST_Item.Helmet, 3);
            }
        }
    }
    /// <summary>
    /// A missing key and a stored 0 both read as 1, so the level never reads below 1 unless a
    /// negative value was saved.
    /// </summary>
    public int PlayerLevel
    {
        get
        {
            _playerLevel = _DataLoader.GetInt(PLAYER_LEVEL) != 0
                  ? _DataLoader.GetInt(PLAYER_LEVEL)
                  : 1;
            return _playerLevel;
        }
        set
        {
            _playerLevel = value;
            _DataLoader.SetInt(PLAYER_LEVEL, _playerLevel);
        }
    }

    /// <summary>
    /// Level of a single bike, kept under CURRENT_BIKE_LEVEL plus the bike id. It reads 0 when
    /// nothing is stored.
    /// </summary>
    public int GetBikeLevel(string bikeId)
    {
        string key = CURRENT_BIKE_LEVEL + bikeId;
        if (_DataLoader.HasKey(key))
        {
            return _DataLoader.GetInt(key);
        }

        return 0;
    }

    public void SetBikeLevel(string bikeId, int level)
    {
        string key = CURRENT_BIKE_LEVEL + bikeId;
        _DataLoader.SetInt(key, level);
    }

    /// <summary>
    /// Kept under its own key, separate from CurrentBikeId, so the bike shown in the menu and the
    /// bike in use can differ. Both fall back to GameConfig.DEFAULT_BIKE_ID.
    /// </summary>
    public string MenuBikeId
    {
        get
        {
            if (_DataLoader.HasKey(MENU_MOTO_NAME))
            {
                _menuMotoName = _DataLoader.GetString(MENU_MOTO_NAME);
            }
            else
            {
                _menuMotoName = GameConfig.DEFAULT_BIKE_ID;
            }
            return _menuMotoName;
        }
        set
        {
            _menuMotoName = value;
            _DataLoader.SetString(MENU_MOTO_NAME, _menuMotoName);
        }
    }

    public string CurrentBikeId
    {
        get
        {
            if (_DataLoader.HasKey(CURRENT_MOTO_NAME))
            {
                _currentMotoName = _DataLoader.GetString(CURRENT_MOTO_NAME);
            }
            else
            {
                _currentMotoName = GameConfig.DEFAULT_BIKE_ID;
            }
            return _currentMotoName;
        }
        set
        {
            _currentMotoName = value;
            _DataLoader.SetString(CURRENT_MOTO_NAME, _currentMotoName);
        }
    }

    /// <summary>
    /// If nothing is stored, returns the GyroSens field as it stands: 5 on a fresh object, or the
    /// last value set.
    /// </summary>
    public float GyroSensivity
    {
        get
        {
            if(_DataLoader.HasKey(GYRO_SENSIVITY))
            {
                GyroSens = _DataLoader.GetFloat(GYRO_SENSIVITY);
            }
            return GyroSens;
        }
        set
        {
            GyroSens = value;
            _DataLoader.SetFloat(GYRO_SENSIVITY, GyroSens);
        }
    }

    /// <summary>
    /// Falls back to GameConfig.DEFAULT_MUSIC_LEVEL until a value is saved. SoundVolume below does
    /// the same with DEFAULT_SOUND_LEVEL.
    /// </summary>
    public float MusicVolume
    {
        get
        {
            if (_DataLoader.HasKey(MUSIC_VOLUME))
            {
                musicValue = _DataLoader.GetFloat(MUSIC_VOLUME);
            }
            else
            {
                musicValue = GameConfig.DEFAULT_MUSIC_LEVEL;
            }
            return musicValue;
        }
        set
        {
            musicValue = value;
            _DataLoader.SetFloat(MUSIC_VOLUME, musicValue);
        }
    }

    public float SoundVolume
    {
        get
        {
            if (_DataLoader.HasKey(SOUND_VOLUME))
            {
                soundValue = _DataLoader.GetFloat(SOUND_VOLUME);
            }
            else
            {
                soundValue = GameConfig.DEFAULT_SOUND_LEVEL;
            }
            return soundValue;
        }
        set
        {
            soundValue = value;
            _DataLoader.SetFloat(SOUND_VOLUME, soundValue);
        }
    }

    /// <summary>
    /// The "forest" block is always open. Any other block counts as unlocked only if its
    /// TRACK_BLOCK key exists and holds exactly 1, which is the value UnlockBlock writes.
    /// </summary>
    public bool IsBlockUnlocked(string blockId)
    {
        if (blockId == "forest")
        {
            return true;
        }
        else
        {
            if (HasKey(TRACK_BLOCK + blockId))
            {
                if (_DataLoader.GetInt(TRACK_BLOCK + blockId) == 1)
                {
                    return true;
                }

                return false;
            }
        }

        return false;
    }

    public void UnlockBlock(string blockId)
    {
        _DataLoader.SetInt(TRACK_BLOCK + blockId, 1);
    }

    /// <summary>
    /// Falls back to GameConfig.FIRST_BLOCK_ID when no block has been chosen.
    /// </summary>
    public string CurrentTrackBlock
    {
        get
        {
            if (_DataLoader.HasKey(CURRENT_TRACK_BLOCK))
            {
                return _DataLoader.GetString(CURRENT_TRACK_BLOCK);
            }

            return GameConfig.FIRST_BLOCK_ID;
        }

        set
        {
            _DataLoader.SetString(CURRENT_TRACK_BLOCK, value);
        }
    }

    /// <summary>
    /// Only a stored 1 means protected. A missing key or any other value reads as false, and the
    /// setter writes 1 or 0.
    /// </summary>
    public bool IsRiderProtectedByHelmet
    {
        get
        {
            if (!_DataLoader.HasKey(RIDER_HELMET_PROTECTION_STATE))
            {
                return false;
            }

            if (_DataLoader.GetInt(RIDER_HELMET_PROTECTION_STATE) == 1)
            {
                return true;
            }

            return false;
        }

        set
        {
            if (value)
            {
                _DataLoader.SetInt(RIDER_HELMET_PROTECTION_STATE, 1);
            }
            else
            {
                _DataLoader.SetInt(RIDER_HELMET_PROTECTION_STATE, 0);
            }
        }
    }

    /// <summary>
    /// The key is the track id followed by "_state", with no prefix constant. The value is the
    /// TrackState cast to int, and a missing key means Closed.
    /// </summary>
    public TrackState GetTrackState(string TrackId)
    {
        string key = TrackId + "_state";
        if (_DataLoader.HasKey(key))
        {
            return (TrackState)_DataLoader.GetInt(key);
        }
        return TrackState.Closed;
    }

    public void SetTrackState(string TrackId, TrackState state)
    {
        string key = TrackId + "_state";
        _DataLoader.SetInt(key, (int)state);
    }

    /// <summary>
    /// "doomboom" is always unlocked. Other bikes count as unlocked when a key named by the bare
    /// bike id exists, which is the key UnlockBike writes. bikeId must not be null, because Equals
    /// is called on it.
    /// </summary>
    public bool IsBikeUnlocked(string bikeId)
    {
        if (bikeId.Equals("doomboom"))
        {
            return true;
        }
        else
        {
            return _DataLoader.HasKey(bikeId);
        }
    }

    public void UnlockBike(string bikeId)
    {
        _DataLoader.SetInt(bikeId, 1);
    }

    /// <summary>
    /// The setter ignores the value it is given, so assigning false also marks the app as rated.
    /// WasRateUsShowedOnBuy and NewBikeWasBought behave the same way.
    /// </summary>
    public bool IsAlreadyRated
    {
        get
        {
            if (_DataLoader.HasKey("IsAlreadyRated"))
            {
                return true;
            }
            return false;
        }
        set
        {
            _DataLoader.SetInt("IsAlreadyRated", 1);
        }
    }

    public bool WasRateUsShowedOnBuy
    {
        get
        {
            if (_DataLoader.HasKey("RateUsOnBuy"))
            {
                return true;
            }
            return false;
        }

        set
        {
            _DataLoader.SetInt("RateUsOnBuy", 1);
        }
    }

    public bool NewBikeWasBought
    {
        get
        {
            if (_DataLoader.HasKey("NewBikeWasBought"))
            {
                return true;
            }
            return false;
        }

        set
        {
            _DataLoader.SetInt("NewBikeWasBought", 1);
        }
    }

    /// <summary>
    /// Query with a side effect. The first call for a given number marks it and returns false, and
    /// every later call returns true. For example, calling with 5 twice gives false and then true.
    /// </summary>
    public bool WasRateUsShowedOnTrack(int number)
    {
        if (_DataLoader.HasKey("RateUsOnTrack_" + number.ToString()))
        {
            return true;
        }

        _DataLoader.SetInt("RateUsOnTrack_" + number.ToString(), 1);
        return false;
    }

    /// <summary>
    /// Falls back to SofaScreen when nothing is saved.
    /// </summary>
    public GarageStates GarageState
    {
        get
        {
            if (_DataLoader.HasKey(GARAGE_STATE))
            {
                return (GarageStates)_DataLoader.GetInt(GARAGE_STATE);
            }
            return GarageStates.SofaScreen;
        }
        set
        {
            // Updates the multiplayer tutorial pointer before anything else: the pointer is shown
            // only when entering the sofa screen while the tutorial is running, and hidden for
            // every other state.
            if (value == GarageStates.SofaScreen && MultiplayerTutorialController.IsTutorInProgress())
            {
                Singletone<MultiplayerTutorialUI>.Instance.ShowMultikPointer();
            }
            else
            {
                Singletone<MultiplayerTutorialUI>.Instance.HideAll();
            }

            // The state is saved before GarageStateChanged is raised, so handlers that read
            // GarageState see the new value.
            _DataLoader.SetInt(GARAGE_STATE, (int)value);
            GarageStateChanged();
        }
    }

    /// <summary>
    /// A saved id is returned only if TracksConfig still lists that track. Otherwise the value
    /// falls back to GameConfig.FIRST_TRACK_ID, so a track removed from the config is never handed
    /// back.
    /// </summary>
    public string LastPlayedTrackId
    {
        get
        {
            if (_DataLoader.HasKey(LAST_PLAYED_TRACK))
            {
                string lastTrackId = _DataLoader.GetString(LAST_PLAYED_TRACK);
                if (NonMonoSingleton<TracksConfig>.Instance.Tracks.ContainsKey(lastTrackId))
                    return _DataLoader.GetString(LAST_PLAYED_TRACK);
            }
            return GameConfig.FIRST_TRACK_ID;
        }
        set
        {
            _DataLoader.SetString(LAST_PLAYED_TRACK, value);
        }
    }

    /// <summary>
    /// Stored multiplayer effort count, 0 until first saved.
    /// </summary>
    public int CurrentMultiplayerEfforts
    {
        get
        {
            if (_DataLoader.HasKey(MULTIPLAYER_EFFORTS))
            {
                return _DataLoader.GetInt(MULTIPLAYER_EFFORTS);
            }
            return 0;
        }
        set
        {
            _DataLoader.SetInt(MULTIPLAYER_EFFORTS, value);
        }
    }

    /// <summary>
    /// Saved as the enum member's name. Enum.Parse throws if the stored name no longer exists. The
    /// fallback uses global:: because this property's name hides the ControlType type inside the
    /// class.
    /// </summary>
    public ControlType ControlType
    {
        get
        {
            if (_DataLoader.HasKey(CONTROL_TYPE))
            {
                return (ControlType)Enum.Parse(typeof(ControlType), _DataLoader.GetString(CONTROL_TYPE));
            }
            return global::ControlType.buttons;
        }

        set
        {
            _DataLoader.SetString(CONTROL_TYPE, value.ToString());
        }
    }

    public bool IsLangDefined
    {
        get
        {
            if (_DataLoader.HasKey(LANG_CODE))
            {
                return true;
            }

            return false;
        }
    }

    /// <summary>
    /// Stored as the LangCode name and parsed back, so renaming a member breaks saved values. EN is
    /// the fallback, and IsLangDefined reports whether a code was ever saved.
    /// </summary>
    public LangCode SavedLangCode
    {
        get
        {
            if(_DataLoader.HasKey(LANG_CODE))
            {
                string langStr = _DataLoader.GetString(LANG_CODE);
                LangCode lang = (LangCode)Enum.Parse(typeof(LangCode), langStr);
                return lang;
            }

            return LangCode.EN;
        }

        set
        {
            _DataLoader.SetString(LANG_CODE, value.ToString());
        }
    }

    /// <summary>
    /// The selected item for each part is kept under CUSTOMIZATION plus the part name. An unset
    /// Helmet yields "DefaultHelmet", and any other unset part yields an empty string.
    /// </summary>
    public string GetCurrentCustomization(CustomizationPart type)
    {
        if (_DataLoader.HasKey(CUSTOMIZATION + type.ToString()))
        {
            return _DataLoader.GetString(CUSTOMIZATION + type.ToString());
        }
        if (type == CustomizationPart.Helmet)
        {
            return "DefaultHelmet";
        }
        return string.Empty;
    }

    public void SetCurrentCustomization(CustomizationPart type, string name)
    {
        _DataLoader.SetString(CUSTOMIZATION + type.ToString(), name);
    }

    /// <summary>
    /// Unlock state uses the same CUSTOMIZATION prefix, but with the item id and an int value of 1.
    /// </summary>
    public void UnlockCustomization(string customizationItemId)
    {
        _DataLoader.SetInt(CUSTOMIZATION + customizationItemId, 1);
    }

    /// <summary>
    /// Returns the raw stored int, which is 1 after UnlockCustomization. No default is applied
    /// here.
    /// </summary>
    public int GetCustomizationStatus(string customizationItemId)
    {
        return _DataLoader.GetInt(CUSTOMIZATION + customizationItemId);
    }

    /// <summary>
    /// Ghost replay data is kept as one string per track id. GetGhostData returns an empty string
    /// when nothing is saved, and SaveGhostData overwrites the previous string.
    /// </summary>
    public bool HasGhostData(TrackTemplate track)
    {
        return _DataLoader.HasKey(GHOST_DATA_BUNDLE + track.Id);
    }

    public string GetGhostData(TrackTemplate track)
    {
        if (HasGhostData(track))
        {
            return _DataLoader.GetString(GHOST_DATA_BUNDLE + track.Id);
        }

        return string.Empty;
    }

    public void SaveGhostData(TrackTemplate track, string data)
    {
        _DataLoader.SetString(GHOST_DATA_BUNDLE + track.Id, data);
    }

    /// <summary>
    /// Skipped for participants without a defined player. Otherwise the count starts at 1 when no
    /// key exists, or adds one to the stored value; for example, 4 becomes 5.
    /// </summary>
    public void IncrementWinForParticipant(UM_TBM_Participant participant)
    {
        if (participant.IsPlayerDefined)
        {
            string KEY = MULTIPLAYER_WINS_KEY + participant.Playerid;
            Debug.Log("win incremented for: " + KEY);
            int count = 1;
            if (_DataLoader.HasKey(KEY))
            {
                count = _DataLoader.GetInt(KEY) + 1;
            }

            _DataLoader.SetInt(KEY, count);
        }
    }


    /// <summary>
    /// Mirrors IncrementWinForParticipant but writes under the MULTIPLAYER_LOOSES_KEY prefix.
    /// </summary>
    public void IncrementLooseForParticipant(UM_TBM_Participant participant)
    {
        if (participant.IsPlayerDefined)
        {
            string KEY = MULTIPLAYER_LOOSES_KEY + participant.Playerid;
            Debug.Log("win incremented for: " + KEY);
            int count = 1;
            if (_DataLoader.HasKey(KEY))
            {
                count = _DataLoader.GetInt(KEY) + 1;
            }

            _DataLoader.SetInt(KEY, count);
        }
    }

    /// <summary>
    /// The match id itself is the storage key. IsMatchIgnored checks only that the key exists, so
    /// the "ignored" value is never read.
    /// </summary>
    public void AddMatchToIgnoreList(string matchId)
    {
        _DataLoader.SetString(matchId, "ignored");
    }

    public bool IsMatchIgnored(string matchId)
    {
        return _DataLoader.HasKey(matchId);
    }

    /// <summary>
    /// Returns 0 wins and 0 losses for a null participant, an undefined player or one with no
    /// stored records. It reads the same keys the two increment methods write.
    /// </summary>
    public WinLooseTemplate GetMultiplayerStatsForParticipant(UM_TBM_Participant participant)
    {
        int wins = 0;
        int losses = 0;
        Debug.Log("UM_TBM_Participant participant!!! " + participant);
        if (participant != null && participant.IsPlayerDefined)
        {
            string winsKey = MULTIPLAYER_WINS_KEY + participant.Playerid;
            if (_DataLoader.HasKey(winsKey))
            {
                wins = _DataLoader.GetInt(winsKey);
            }
            Debug.Log("UM_TBM_Participant wins_key: " + winsKey);

            string lossesKey = MULTIPLAYER_LOOSES_KEY + participant.Playerid;
            if (_DataLoader.HasKey(lossesKey))
            {
                losses = _DataLoader.GetInt(lossesKey);
            }

             Debug.Log("WINS - " + wins + "| LOSSES - " + losses);
        }

        return new WinLooseTemplate(wins, losses);
    }

    /// <summary>
    /// Derived from the device's system language on every call and never stored. Russian, Ukrainian
    /// and Belarusian map to Sng, and every other language maps to Other.
    /// </summary>
    public static UserLocation CurrentLocation
    {
        get
        {
            switch (Application.systemLanguage)
            {
                case SystemLanguage.Russian:
                case SystemLanguage.Ukrainian:
                case SystemLanguage.Belarusian:
                    return UserLocation.Sng;
                default:
                    return UserLocation.Other;
            }
        }
    }

    /// <summary>
    /// The flags below simply expose the session-only fields. Their values are lost when the app
    /// restarts.
    /// </summary>
    public bool UserReturnedFromMap
    {
        get
        {
            return _userReturnedFromMap;
        }
        set
        {
            _userReturnedFromMap = value;
        }
    }

    public bool UserReturnedToMultiplayer
    {
        get
        {
            return _userReturnedToMultiplayer;
        }
        set
        {
            _userReturnedToMultiplayer = value;
        }
    }

    public bool UserReturnedToChooseBike
    {
        get
        {
            return _userReturnedToChooseBike;
        }
        set
        {
            _userReturnedToChooseBike = value;
        }
    }

    public bool UserReturnedToUpgrades
    {
        get
        {
            return _userReturnedToUpgrades;
        }
        set
        {
            _userReturnedToUpgrades = value;
        }
    }

    public bool UserReturnedToCustomization
    {
        get
        {
            return _userReturnedToCustomization;
        }
        set
        {
            _userReturnedToCustomization = value;
        }
    }

    public bool UserReturnedToSofa
    {
        get
        {
            return _userReturnedToSofa;
        }
        set
        {
            _userReturnedToSofa = value;
        }
    }

    /// <summary>
    /// Presence check on TUTOR_POINT plus the enum name, the key written by ReachTutorPoint.
    /// </summary>
    public bool IsTutorPointReached(TutorialType type)
    {
        if (_DataLoader.HasKey(TUTOR_POINT + type.ToString()))
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Returns the live list rather than a copy, so changes made by callers are shared by every
    /// user of this property.
    /// </summary>
    public List<String> PendingMatchesIDs
    {
        get
        {
            return _pendingMatchesIDs;
        }
    }

    /// <summary>
    /// Stored as 1 or 0. True only when the stored int is above 0.
    /// </summary>
    public bool TouchSense
    {
        get
        {
            if (_DataLoader.GetInt(TOUCH_SENSE) > 0)
            {
                return true;
            }

            return false;
        }

        set
        {
            if (value)
            {
                _DataLoader.SetInt(TOUCH_SENSE, 1);
            }
            else
            {
                _DataLoader.SetInt(TOUCH_SENSE, 0);
            }
        }
    }

    /// <summary>
    /// Both a missing key and a stored 0 read as false. The setter writes 1 or 0.
    /// </summary>
    public bool RePlayState
    {
        get
        {
            if (_DataLoader.HasKey(REPLAY_STATE) && _DataLoader.GetInt(REPLAY_STATE) > 0)
            {
                return true;
            }
            return false;
        }
        set
        {
            if (value == true)
            {
                _DataLoader.SetInt(REPLAY_STATE, 1);
            }
            else
            {
                _DataLoader.SetInt(REPLAY_STATE, 0);
            }
        }
    }

    /// <summary>
    /// Defaults to true. Only a stored value below 1 turns it off. This key is separate from the
    /// one IsShadowEnabled uses.
    /// </summary>
    public bool GameShadowsState
    {
        get
        {
            if (_DataLoader.HasKey(SHADOWS_STATE) && _DataLoader.GetInt(SHADOWS_STATE) < 1)
            {
                return false;
            }

            return true;
        }

        set
        {
            if (value)
            {
                _DataLoader.SetInt(SHADOWS_STATE, 1);
            }
            else
            {
                _DataLoader.SetInt(SHADOWS_STATE, 0);
            }
        }
    }

    /// <summary>
    /// Stored as 0 or 1 through Convert. When the key is absent, returns the cached field, which is
    /// false until something is set in this session.
    /// </summary>
    public bool WasUnsuccessfulPurchase
    {
        get
        {
            if (_DataLoader.HasKey(WAS_UNSUCCESSFUL_PURCHASE))
            {
                _wasBadPurchase = Convert.ToBoolean(_DataLoader.GetInt(WAS_UNSUCCESSFUL_PURCHASE));
            }
            return _wasBadPurchase;
        }
        set
        {
            _DataLoader.SetInt(WAS_UNSUCCESSFUL_PURCHASE, Convert.ToInt32(value));
            _wasBadPurchase = value;
        }

    }

    /// <summary>
    /// The setter writes the marker regardless of the value assigned, so the flag cannot be
    /// cleared. NeedUpgradePopUpShowed and NeedUpgradeInfoFinished work the same way.
    /// </summary>
    public bool WasFirstDrop
    {
        get
        {
            return _DataLoader.HasKey(WAS_FIRST_DROP);
        }
        set
        {
            _DataLoader.SetInt(WAS_FIRST_DROP, 1);
        }
    }

    public bool NeedUpgradePopUpShowed
    {
        get
        {
            return _DataLoader.HasKey(NEED_UPGRADE_POPUP_SHOWED);
        }
        set
        {
            _DataLoader.SetInt(NEED_UPGRADE_POPUP_SHOWED, 1);
        }
    }

    public bool NeedUpgradeInfoFinished
    {
        get
        {
            return _DataLoader.HasKey(NEED_UPGRADE_INFO_FINISHED);
        }
        set
        {
            _DataLoader.SetInt(NEED_UPGRADE_INFO_FINISHED, 1);
        }
    }

    /// <summary>
    /// Uses the public HasKey wrapper, which asks the same loader. The count is 0 until first
    /// saved.
    /// </summary>
    public int SessionCounter
    {
        get
        {
            if (HasKey(SESSION_COUNTER))
            {
                return _DataLoader.GetInt(SESSION_COUNTER);
            }
            return 0;
        }
        set
        {
            _DataLoader.SetInt(SESSION_COUNTER, value);
        }
    }

    public bool HasSavedConfig
    {
        get
        {
            return HasKey(LAST_GAME_CONFIG);
        }
    }

    /// <summary>
    /// The raw config string. Callers can check HasSavedConfig first, because this getter applies
    /// no fallback.
    /// </summary>
    public string LastReceivedConfig
    {
        get
        {
            return _DataLoader.GetString(LAST_GAME_CONFIG);
        }
        set
        {
            _DataLoader.SetString(LAST_GAME_CONFIG, value);
        }
    }

    public int AllCoinsCounter
    {
        get
        {
            if (HasKey(ALL_COINS_COUNTER))
            {
                return _DataLoader.GetInt(ALL_COINS_COUNTER);
            }
            return 0;
        }
        set
        {
            _DataLoader.SetInt(ALL_COINS_COUNTER, value);
        }
    }

    public bool HasKey(string key)
    {
        return _DataLoader.HasKey(key);
    }

    /// <summary>
    /// Stores the key as its own value. It serves as a presence marker for later HasKey checks.
    /// </summary>
    public void SetKey(string key)
    {
        _DataLoader.SetString(key, key);
    }

    /// <summary>
    /// A marker key disables interstitials. Assigning true writes nothing and does not remove the
    /// marker, so once disabled they stay disabled.
    /// </summary>
    public bool IsIntersticialsEnabled
    {
        get
        {
            if (_DataLoader.HasKey(INTERSRISIAL_DISABLED_KEY))
            {
                return false;
            }
            return true;

        }
        set
        {
            if (value == false)
            {
                _DataLoader.SetString(INTERSRISIAL_DISABLED_KEY, "disabled");
            }
        }
    }

    /// <summary>
    /// True when the key is missing or the stored value is at least 1. The setter writes 1 or 0.
    /// </summary>
    public bool IsShadowEnabled
    {
        get
        {
            if (HasKey(SHADOWS_SETTING_KEY))
            {
                int value = _DataLoader.GetInt(SHADOWS_SETTING_KEY);
                if (value >= 1)
                {
                    return true;
                }
                return false;
            }
            return true;

        }
        set
        {
            if (value)
            {
                _DataLoader.SetInt(SHADOWS_SETTING_KEY, 1);
            }
            else
            {
                _DataLoader.SetInt(SHADOWS_SETTING_KEY, 0);
            }
        }
    }

    public IPlayerDataLoader DataLoader
    {
        get
        {
            return _DataLoader;
        }
    }

    /// <summary>
    /// Editor-only shortcut: pressing G adds 10000 money through MoneyController, tagged as a cheat
    /// reward.
    /// </summary>
    void Update()
    {
        if (Application.isEditor && Input.GetKeyDown(KeyCode.G))
        {
            Singletone<MoneyController>.Instance.AddMoney(10000, ST_MoneyRewardType.Cheat);
        }
    }

    /// <summary>
    /// Saved in the loader like the other counters, so the value is kept across restarts. Each
    /// write is also logged to the console.
    /// </summary>
    public int CurrentSessionRaces
    {
        get
        {
            if (_DataLoader.HasKey(CURRENT_SESSION_COUNTER))
            {
                return _DataLoader.GetInt(CURRENT_SESSION_COUNTER);
            }
            return 0;
        }
        set
        {
            Debug.Log("CurrentSessionRaces: " + value);
            _DataLoader.SetInt(CURRENT_SESSION_COUNTER, value);
        }
    }
}
