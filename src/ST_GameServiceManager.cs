/*
 * Wraps UM_GameServiceManager for connection, achievements and leaderboards. Awake subscribes to
 * its connect, disconnect, score-submitted and score-list events. Both connection outcomes raise
 * OnConnectionAtempttDone, and a successful connect also loads match info first. SubmitResult
 * remembers the track index and submits only while connected. Submission results can trigger
 * top-score reloads, and both submitted and loaded results are passed on through
 * OnLeaderboardsUpdated.
 */
using UnityEngine;

public class ST_GameServiceManager : Singletone<ST_GameServiceManager> {

    /// <summary>
    /// Number of top scores requested per load. It is also the rank threshold at which
    /// OnScoreSubmited reloads a leaderboard.
    /// </summary>
    public static int LB_PLAYERS_COUNT = 11;

    /// <summary>
    /// Both events start with empty handlers so they can be invoked without null checks.
    /// </summary>
    public static event System.Action OnConnectionAtempttDone = () => { };
    public event System.Action<UM_LeaderboardResult> OnLeaderboardsUpdated = (UM_LeaderboardResult a) => { };
    private int level;

    /// <summary>
    /// Ids passed to UnlockAchievement.
    /// </summary>
    public const string Champion_Achievment = "Champion";
    public const string Mechanic_Achievment = "Mechanic";
    public const string Discoverer_Achievment = "Discoverer";
    public const string StuntRider_Achievment = "StuntRider";
    public const string RichStickman_Achievment = "RichStickman";
    public const string Biker_Achievment = "Biker";
    public const string Challenger_Achievment = "Challenger";
    public const string HelRider_Achievment = "HelRider";
    //--------------------------------------
    // INITIALISATION
    //--------------------------------------
    
    void Awake() {
        // Keeps this object and its static event subscriptions alive across scene loads; the
        // subscriptions are never removed.
        DontDestroyOnLoad(gameObject);

        UM_GameServiceManager.OnPlayerConnected += OnPlayerConnected;
        UM_GameServiceManager.OnPlayerDisconnected += OnPlayerDisconnected;

        UM_GameServiceManager.ActionScoreSubmitted += OnScoreSubmited;
        UM_GameServiceManager.ActionScoresListLoaded += OnScoresListLoaded;
    }
    
    public void Connect() {
        Debug.Log("+++ GameService Connect");
        UM_GameServiceManager.instance.Connect();
    }
    public void Disconnect() {
        UM_GameServiceManager.instance.Disconnect();

    }
    //--------------------------------------
    // PUBLIC METHODS
    //--------------------------------------
    public void UnlockAchievement(string achievmentId) {
        UM_GameServiceManager.instance.UnlockAchievement(achievmentId);
    }
    
    public void SubmitResult(TrackTemplate track, long score) {
        Debug.Log(track);

        // The index is stored before the connection check, so UpdateLeaderboards sees it even when
        // the submit is skipped.
        LastSubmitedTrackIndex = track.Index;
        if (UM_GameServiceManager.instance.ConnectionSate != UM_ConnectionState.CONNECTED) {
            Debug.Log("Connection is lost...");
            return;
        }

        UM_GameServiceManager.instance.SubmitScore(track.LeaderboardId, score);
    }

    public void UpdateLeaderboards(string id, int count, UM_CollectionType type = UM_CollectionType.GLOBAL) {
        if (UM_GameServiceManager.instance.ConnectionSate != UM_ConnectionState.CONNECTED) {
            Debug.Log("Connection is lost...");
            return;
        }

        // Stops when fewer leaderboards are configured than the last submitted track index. For
        // example, 3 leaderboards with index 4 returns early, while index 3 passes. The id
        // argument plays no part in this check.
        if(UltimateMobileSettings.Instance.Leaderboards.Count < LastSubmitedTrackIndex) {
            Debug.Log("UpdateLeaderboards Leaderboard ID is missing in Settings");
            return;
        }
        Debug.Log("[ST_GameServiceManager] UM_GameServiceManager.Instance.LoadTopScores");
        UM_GameServiceManager.Instance.LoadTopScores(id, LB_PLAYERS_COUNT, UM_TimeSpan.ALL_TIME, type);
    }

    
    //--------------------------------------
    // GET / SET
    //--------------------------------------
    public int LastSubmitedTrackIndex {
        get { return level; }
        set { level = value; }
    }
    
    public bool IsConnected { get { return (UM_GameServiceManager.instance.ConnectionSate == UM_ConnectionState.CONNECTED); } }

    public static string UserId  {
        get {
            // Returns an empty string while no player is signed in.
            if (UM_GameServiceManager.Instance.Player == null) {
                return string.Empty;
            }
        
            return UM_GameServiceManager.Instance.Player.PlayerId;
        }
    }

    public static string UserMail {
        get {
            // Only Android returns an account, the current Google Play account; every other
            // platform gets an empty string.
            switch (Application.platform) {
                case RuntimePlatform.Android:
                    return GooglePlayManager.instance.currentAccount;
            }

            return string.Empty;
        }
    }
    
    //--------------------------------------
    // EVENTS
    //--------------------------------------
    private void OnPlayerConnected() {
        Debug.Log("GS Player Connected...");

        TBM.Matchmaker.LoadMatchesInfo();

        OnConnectionAtempttDone();
    }

    private void OnPlayerDisconnected() {
        Debug.Log("GS Player Disconnected...");
        
        OnConnectionAtempttDone();
    }

    void OnScoreSubmited(UM_LeaderboardResult res) {
        Debug.Log("[OnScoreSubmited] " + res.IsSucceeded + " " + res.Leaderboard.GetCurrentPlayerScore(UM_TimeSpan.ALL_TIME, UM_CollectionType.GLOBAL).LongScore);



        if (res.IsSucceeded) {           
            // With LB_PLAYERS_COUNT at 11, an all-time global rank of 15 reloads the global top
            // 11, while rank 3 does not. The friends leaderboard below is checked the same way on
            // its own.
            if (res.Leaderboard.GetCurrentPlayerScore(UM_TimeSpan.ALL_TIME, UM_CollectionType.GLOBAL).Rank >= LB_PLAYERS_COUNT) {
                 UM_GameServiceManager.Instance.LoadTopScores(res.Leaderboard.Id, LB_PLAYERS_COUNT, UM_TimeSpan.ALL_TIME, UM_CollectionType.GLOBAL);
            }


            if (res.Leaderboard.GetCurrentPlayerScore(UM_TimeSpan.ALL_TIME, UM_CollectionType.FRIENDS).Rank >= LB_PLAYERS_COUNT) {
                UM_GameServiceManager.Instance.LoadTopScores(res.Leaderboard.Id, LB_PLAYERS_COUNT, UM_TimeSpan.ALL_TIME, UM_CollectionType.FRIENDS);
            }
        }

        // Raised whether or not the submission succeeded.
        OnLeaderboardsUpdated(res);

    }

    private void OnScoresListLoaded(UM_LeaderboardResult result) {
        // Forwards loaded score lists through the same event as submission results.
        OnLeaderboardsUpdated(result);
    }
    
}
