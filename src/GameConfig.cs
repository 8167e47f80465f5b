/*
 * Collects constants shared by the rest of the game: gameplay limits, ids of starting content,
 * resource folder prefixes, spreadsheet document and worksheet identifiers, sound asset paths,
 * external page addresses, gravity values and ad ids. Worksheets mostly appear as name and id
 * pairs. In the shown loaders the name goes to GoogleDocAPI.GetList and the id goes to
 * GoogleDocAPI.GetValue.
 */
using UnityEngine;

public class GameConfig {

    //префикс продукт-ида скидочного предложения (должен быть идентичен в приложении и на маркете)
    public const string SPECIAL_OFFER_DICOUNT = "_discount_";

	public const int MULTIPLAYER_VERSION = 3; //используется для определения устаревших

	public const int TRACK_MAX_STARS_COUNT = 3;  // максимально возможное кол-во звезд за трек
	
	public const string FIRST_TRACK_ID = "Track1"; //id первого трека

	public const string FIRST_BLOCK_ID = "forest"; //id первого блока

    public const string DESERT_BLOCK_ID = "desert"; //id блока, открывающегося после первого челленжда

	public const int DEFAULT_AD_COINS_REWARD = 300; //количество, получаемое за просмотр рекламы at days 8+

	public const string EDIOTR_PLAYER_ID = "editor_dev2";

	/// <summary>
	/// Being const, any check on this value is fixed at build time; changing it needs a rebuild.
	/// </summary>
	public const bool TransactionValidationEnabled = true;

	public const int MONEY_FOR_FIRST_UPGRADE = 900;  // количество монет нужно для покупки первого мотоцикла, должно согласовываться с BikeConfig.PurchasePrice
	public const string DEFAULT_BIKE_ID = "doomboom";  // id мотоцикла, котоый выдается в первом челлендже. В SetFirstBikeData вручную задается буст на 10м уровне

    public const string TUTORIAL_BIKE_ID = "fastmax"; //байк, который дается в начале обучения
	
	public const float MAX_SPEED = 20;  // максимально достижимая скорость на всех трассах (для необходимости пересборки)

	public const int MAX_UPGRADE_LEVEL = 5;  // максимальный уровень прокачки для любого мотоцикла

	/// <summary>
	/// The folder prefixes end in a slash so a name can be appended directly: RESOURCES_BIKES_PATH
	/// + DEFAULT_BIKE_ID gives "Bikes/Final/doomboom".
	/// </summary>
	public const string RESOURCES_VEHICLES_PATH = "Vehicles/";
	public const string RESOURCES_BIKES_PATH = "Bikes/Final/";
	public const string RESOURCES_PARTICLES_PATH = "Particles/";
    public const string RESOURCES_PREFABS_PATH = "Prefabs/";
    public const string RESOURCES_UI_PATH = "UI/";
	public const string RESOURCES_CUSTOMIZATION = "Customization/";
	public const string RESOURCES_TEXTURE_PATH = "Textures/";
	public const string RESOURCES_TEXT_PATH = "Texts/";
	public const string RESOURCES_ATLASES_PATH = "Atlases/";
	public const string FONTS_PATH = "Fonts/";
	/// <summary>
	/// Unlike the prefixes above, these two are plain names with no trailing slash.
	/// </summary>
	public const string GAME_UI = "GameUI";
    public const string BIKE_CHECK = "BikeCheckUI";

    public const string SPECIALS_STORE_PATH = "StoreSpecials/";
	
	/// <summary>
	/// Document names passed as the first argument to the GoogleDocAPI reads in the config loaders;
	/// bubble texts come from LOCALIZATION_DOC and the other loaders read CONFIG_DOC.
	/// </summary>
	public const string CONFIG_DOC = "Stickman Trials Config";
	public const string LOCALIZATION_DOC = "Localization";
	
	/// <summary>
	/// These sheet names have no id partner here; BikesConfig passes its worksheet ids as literal
	/// numbers instead.
	/// </summary>
	public const string TRACKS_WORK_SHEET_NAME = "Tracks";
    public const string MULTIPLAYER_TRACKS_WORK_SHEET_NAME = "MultiplayerTracks";
	public const int MULTIPLAYER_TRACKS_WORK_SHEET_ID = 315788268;
	public const string BIKES_WORK_SHEET_NAME = "Bikes";

	public const int STORE_WORK_SHEET_ID = 1471612536;

	public const string TRICKS_WORK_SHEET_NAME = "Tricks";
	public const int TRICKS_WORK_SHEET_ID = 1923958481;
	

	public const string TRACK_BLOCKS_WORK_SHEET_NAME = "TrackBlock";
	public const int TRACK_BLOCKS_WORK_SHEET_ID = 1876743236;
	
    /// <summary>
    /// In each pair, the row count read through the name decides how many cells the loaders then
    /// read through the id.
    /// </summary>
    public const string CUSTOMIZATION_SHEET_NAME = "Customization";
    public const int CUSTOMIZATION_SHEET_ID = 418482751;
	
	public const string POPUP_SHEET_NAME = "PopUp";
    public const int POPUP_SHEET_ID = 986468114;
	
	public const string BUBBLE_SHEET_NAME = "Bubble";
    public const int BUBBLE_SHEET_ID = 1108310638;
	
    public const string DAILY_BONUS_SHEET_NAME = "DailyBonus";
    public const int DAILY_BONUS_SHEET_ID = 595558842;
	
    public const string DAILY_CHALLENGE_SHEET_NAME = "DailyChallenge";
    public const int DAILY_CHALLENGE_SHEET_ID = 531416363;
	
    public const string OFFERS_SHEET_NAME = "DiscountOffers";
    public const int OFFERS_SHEET_ID = 1297187596;
	
    public const string TIP_SHEET_NAME = "Tips";
    public const int TIP_SHEET_ID = 569716682;
	
    public const string LOTTERY_SHEET_NAME = "Lottery";
    public const int LOTTERY_SHEET_ID = 228409531;

    #region generic
    /// <summary>
    /// Default volume levels, with music set lower than sound.
    /// </summary>
    public const float DEFAULT_SOUND_LEVEL = 0.7f;
    public const float DEFAULT_MUSIC_LEVEL = 0.3f;
    #endregion
	
	//sound constants
	public const string CLICK_SOUND = "Sound/UI/Button_push";
	/// <summary>
	/// Sound paths carry no file extension and are grouped into UI and track folders.
	/// </summary>
	public const string WRONG_SOUND = "Sound/UI/Button_wrong";
	public const string PURCHASE_OK_SOUND = "Sound/UI/purchase_ok";
	public const string PURCHASE_FAILED_SOUND = "Sound/UI/purchase_failed";
	
	public const string RACE_START_SOUND = "Sound/GamePlay/Track/RaceStart";
	public const string EXPLOSION_SOUND = "Sound/GamePlay/Track/Explosion";
	public const string HELMET_ON_SOUND = "Sound/GamePlay/Track/HelmetOn";
	public const string HELMET_OFF_SOUND = "Sound/GamePlay/Track/HelmetOff";
	public const string INFO_APPEARED_SOUND = "Sound/GamePlay/Track/InfoAppeared";
	public const string CHECKPOINT_SOUND = "Sound/GamePlay/Track/Checkpoint";
	public const string DIE_SLOW_MOTION_SOUND = "Sound/GamePlay/Track/DieSoundSlowMotion";


    //FB
    public const string FB_PAGE = "https://www.facebook.com/example-game-page";

    //VKontakte
    public const string VK_PAGE = "https://vk.com/example_game_page";
    /// <summary>
    /// The same store listing in two forms: an app-store scheme URI and an https web address.
    /// </summary>
    public const string PLAY_SERVISE_MARKET_PAGE = "market://details?id=com.evvotor.stickman";
    public const string PLAY_SERVISE_HTTP_PAGE = "https://play.google.com/store/apps/details?id=com.evvotor.stickman";

    public const string TEST_DRIVE_TRACK_NAME = "TestDrive";
    /// <summary>
    /// A prefix rather than a full track name, unlike TEST_DRIVE_TRACK_NAME above it.
    /// </summary>
    public const string DAILY_CHALLENGE_TRACK_PREFIX = "TrackDaily";

    /// <summary>
    /// Both gravity values are negative; LOW_GRAVITY has about half the magnitude of
    /// NORMAL_GRAVITY.
    /// </summary>
    public const float NORMAL_GRAVITY = -7.81f;
    public const float LOW_GRAVITY = -4f;

    public const string MoneyTapVideoAdID = "YOUR_VIDEO_AD_ID";
    public const string MoneyTapFullScreenAdID = "YOUR_FULLSCREEN_AD_ID";
    public const int DAILY_CHALLENGE_EFFORTS = 3;

}
