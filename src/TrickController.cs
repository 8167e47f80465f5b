/*
 * Detects bike stunts every frame from wheel ground contact and the bike's rotation. A wheelie or
 * nose wheelie counts once one wheel has stayed up for over 1 second and over 3 units along X.
 * Front and back flips come from the roll angle accumulated in the air. A detected trick updates
 * the label and the notification, but its score, counts, best result and race bonus are only
 * banked by SaveScore when both wheels touch down. InitLabel and InitBike must run before Update,
 * because ResetCount uses the label and detection reads the bike's wheels.
 */
using UnityEngine;

public class TrickController : SAC_Singleton<TrickController>
{

	private const string NoseWheelie = "nosewheelie";
	private const string BackWheelie = "wheelie";

	private const string FrontFlip = "frontflip";
	private const string BackFlip = "backflip";

	/// <summary>
	/// Bonus per flip or per unit of wheelie distance, passed to the notification and to
	/// RaceTimer.AddBonusTime. For example, 2 front flips give 2 × 0.5 = 1, and a 100-unit wheelie
	/// gives 100 × 0.01 = 1.
	/// </summary>
	private const float BackFlipsCoef			= 0.2f;
	private const float FrontFlipsCoef			= 0.5f;
	private const float WheelieCoef				= 0.01f;
	private const float FrontWheelieCoef		= 0.03f;

    private BikeControl Bike;
    private BikeParts BikeParts;
    private TrickLabel Timer;

    private Wheel ForwardWheel;
    private Wheel BackWheel;

    /// <summary>
    /// Set once a wheelie's start X has been captured. AddDistanceCounter measures from that start
    /// until ResetCount clears this flag.
    /// </summary>
    private bool IsCountingWhelly = false;
    /// <summary>
    /// Set when the bike goes fully airborne during a wheelie, so the flight distance can later be
    /// taken off the wheelie distance.
    /// </summary>
    private bool isInAir = false;
    /// <summary>
    /// Latch that stops the same half-turn window from counting again on every frame. It is cleared
    /// when the angle wraps past ±360 degrees or when ResetCount runs.
    /// </summary>
    private bool WasFlip = false;
    
    private float StrartDistanceCount;
    private float WhellyDistance;
    private int FrontFlipCount;
    private int BackFlipCount;
    private float AirPoint;
    private float TimeCount;

    public int TotalScore; 
    private int CurrentTrickScore;
	private bool checkForTricks = false;
	private Vector3 lastFwd;
    /// <summary>
    /// Signed roll in degrees accumulated while airborne. Positive values lead toward a front flip
    /// and negative values toward a back flip.
    /// </summary>
    private float curAngleZ = 0;

    private int lastCheckpointScores = 0;
	private bool trickDetected = false;

    private Tricks trick;

    /// <summary>
    /// Running counts of banked tricks, read by GetTricksAmount and SendTricksInfo. Nothing shown
    /// here resets them.
    /// </summary>
    private int FrontWheelieGlobalCount = 0;
    private int BackWeelieGlobalCount = 0;
    private int FrontFlipGlobalCount = 0;
    private int BackFlipGlobalCount = 0;

    private int BackFlipBestResult = 0;
    private int FrontFlipBestResult = 0;

    private float BackWheelieBestResult = 0;
    private float FrontWheelieBestResult = 0;

    void Start()
    {
        // Dying clears the in-progress trick through ResetCount.
        Singletone<GamePlayController>.Instance.OnDieAction += ResetCount;
    }	
	
	void Update()
	{
		// Tutorial mode and network races skip detection without resetting, so any in-progress
		// state is kept.
		if(Singletone<GamePlayController>.Instance.IsTutorialMode || Singletone<GamePlayController>.Instance.IsNetworkRace)
			return;

		// While the bike is dead or detection is off, ResetCount runs on every frame.
		if (Singletone<GamePlayController>.Instance.IsDead || !checkForTricks)
		{
			ResetCount();
			return;
		}
        if (Bike != null)
        {
            // Only the back wheel is down. Time and X distance keep accumulating each frame until
            // the 1-second and 3-unit thresholds are both passed. A distance of 4.2 then scores
            // CeilToInt(4.2) = 5 times the template's Points, recomputed each frame.
            if (!ForwardWheel.IsGrounded && BackWheel.IsGrounded)
            {
				TimeCount += Time.deltaTime;
				WhellyDistance = AddDistanceCounter();
				if (TimeCount > 1 && WhellyDistance > 3)
				{
					Trick = Tricks.wheelie;
					trickDetected = true;
					CurrentTrickScore = Mathf.CeilToInt(WhellyDistance) * SA_Singleton<TricksConfig>.instance.GetTrickTemplate(BackWheelie).Points;
					Timer.SetDistanceFormated(AddDistanceCounter(), CurrentTrickScore);
					Timer.SetNameByName(SA_Singleton<TricksConfig>.instance.GetTrickTemplate(BackWheelie).Name);
					Timer.ShowTimer();
					showNotification();
					
					// If the bike flew during this wheelie, the start point moves forward by the
					// airborne travel. The change shows from the next frame, because this frame's
					// distance was already measured.
					if (isInAir)
					{
						SubDistanceCounter();
						isInAir = false;
					}
				}
            }
            else if (ForwardWheel.IsGrounded && !BackWheel.IsGrounded)
            {
				TimeCount += Time.deltaTime;
				WhellyDistance = AddDistanceCounter();
				if (TimeCount > 1 && WhellyDistance > 3)
				{
					Trick = Tricks.nosewheelie;
					trickDetected = true;
					CurrentTrickScore = Mathf.CeilToInt(WhellyDistance) * SA_Singleton<TricksConfig>.instance.GetTrickTemplate(NoseWheelie).Points;
					Timer.SetDistanceFormated(AddDistanceCounter(), CurrentTrickScore);
					Timer.SetNameByName(SA_Singleton<TricksConfig>.instance.GetTrickTemplate(NoseWheelie).Name);
					Timer.ShowTimer();
					showNotification();
					
					if (isInAir)
					{
						SubDistanceCounter();
						isInAir = false;
					}
                }
            }
            else if (!ForwardWheel.IsGrounded && !BackWheel.IsGrounded)
            {
                // Fully airborne after a wheelie has started, so the point where the bike left the
                // ground is remembered.
                if (IsCountingWhelly)
                {
                    AddFlyPoint();
                }
				// The unsigned angle between the current and stored forward vectors gets its sign
				// from the Z of their cross product. lastFwd only advances when the step exceeds
				// 0.01 degrees, so very slow rotation still builds up against the older vector.
				Vector3 curFwd = Bike.transform.forward;
				float angle = Vector3.Angle(curFwd, lastFwd);
				if (angle > 0.01)
				{							
					if (Vector3.Cross(curFwd, lastFwd).z < 0)
					{							
						angle = -angle;
					}				
					curAngleZ += angle;					
					lastFwd = curFwd;			
				}
		
				// Past a full turn the angle restarts at 0 and the latch opens, so flips count
				// once per full rotation. For example, 540 degrees in one jump counts 2 flips.
				if (Mathf.Abs(curAngleZ) > 360)
				{
					curAngleZ = 0;					
					WasFlip = false;
				}
		
                // A front flip counts while the total lies between 175 and 185 degrees. Its score
                // grows with the flip count, so the third flip scores 3 × Points. The first flip
                // shows the label, and later flips relaunch it.
                if (curAngleZ > 175 && curAngleZ < 185 && !WasFlip)
                {
					WasFlip = true;
					Trick = Tricks.frontflip;
					trickDetected = true;
					FrontFlipCount++;				
					CurrentTrickScore = FrontFlipCount * SA_Singleton<TricksConfig>.instance.GetTrickTemplate(FrontFlip).Points;
					Timer.SetNameByName(SA_Singleton<TricksConfig>.instance.GetTrickTemplate(FrontFlip).Name);					
					Timer.SetFlipkCount(FrontFlipCount, CurrentTrickScore);                    					
					showNotification();

					if (FrontFlipCount == 1)
					{
						Timer.ShowTimer();
					}
					else
					{
						Timer.RelaunchTimer();
					}
                }
                // The same rule for back flips, using the window from -185 to -175 degrees.
                if (curAngleZ < -175 && curAngleZ > -185 && !WasFlip)
                {
					WasFlip = true;
					Trick = Tricks.backflip;
					trickDetected = true;					
					BackFlipCount++;
					CurrentTrickScore = BackFlipCount * SA_Singleton<TricksConfig>.instance.GetTrickTemplate(BackFlip).Points;
					Timer.SetNameByName(SA_Singleton<TricksConfig>.instance.GetTrickTemplate(BackFlip).Name);					
					Timer.SetFlipkCount(BackFlipCount, CurrentTrickScore);
					showNotification();

					if (BackFlipCount == 1)
					{
						Timer.ShowTimer();
					}
					else
					{
						Timer.RelaunchTimer();
					}
                }
            }
            else if (ForwardWheel.IsGrounded && BackWheel.IsGrounded)
            {
				if(trickDetected)
				{
					trickDetected = false;
					SaveScore();
				}
				ResetCount();				
				curAngleZ = 0;
				lastFwd = Bike.transform.forward;
            }
        }		
    }

    void showNotification()
    {
		// Daily mode shows no notification, which also skips the back-flip achievement below.
		if(Singletone<GamePlayController>.Instance.IsDailyMode)
		{
			return;
		}
		
        // The bonus shown is computed the same way as the bonus SaveScore grants: distance or flip
        // count times that trick's coefficient.
        if (Trick == Tricks.wheelie)
        {
            SingletonePrefab<TricksNotificationController>.Instance.ShowTrickNotification(SA_Singleton<TricksConfig>.instance.GetTrickTemplate(BackWheelie).ID, WhellyDistance*WheelieCoef, Trick, TricksNotificationColor.Pink, string.Empty);
        }
        else if (Trick == Tricks.nosewheelie)
        {
			SingletonePrefab<TricksNotificationController>.Instance.ShowTrickNotification(SA_Singleton<TricksConfig>.instance.GetTrickTemplate(NoseWheelie).ID, WhellyDistance*FrontWheelieCoef, Trick, TricksNotificationColor.Blue, string.Empty);
        }
        else if (Trick == Tricks.backflip)
        {
			var bonus = BackFlipCount * BackFlipsCoef;
			SingletonePrefab<TricksNotificationController>.Instance.ShowTrickNotification(SA_Singleton<TricksConfig>.instance.GetTrickTemplate(BackFlip).ID, bonus, Trick, TricksNotificationColor.Yellow, string.Empty);
            Singletone<ST_GameServiceManager>.Instance.UnlockAchievement(ST_GameServiceManager.StuntRider_Achievment);
        }
        else if (Trick == Tricks.frontflip)
        {
	        var bonus = FrontFlipCount * FrontFlipsCoef;
			SingletonePrefab<TricksNotificationController>.Instance.ShowTrickNotification(SA_Singleton<TricksConfig>.instance.GetTrickTemplate(FrontFlip).ID, bonus, Trick, TricksNotificationColor.Yellow, string.Empty);
        }
    }

    /// <summary>
    /// Re-bases the angle tracking to the bike's current heading and turns detection on. Any
    /// earlier detected but unbanked trick is dropped.
    /// </summary>
    public void InitBike(BikeControl bike)
    {
		trickDetected = false;
        Bike = bike;
        BikeParts = Bike.GetComponent<BikeParts>();
        ForwardWheel = BikeParts.forwardWheel;
        BackWheel = BikeParts.backWheel;

		checkForTricks = true;
		lastFwd = bike.transform.forward;
		curAngleZ = 0;
    }

    public void InitLabel(TrickLabel timer)
    {
        Timer = timer;
    }

    public int GetTricksAmount
    {
        get
        {
            // The sum of banked tricks of all four kinds since this controller started.
            return BackFlipGlobalCount + BackWeelieGlobalCount + FrontFlipGlobalCount + FrontWheelieGlobalCount;
        }
    }

    public Tricks Trick
    {
        get
        {
            return trick;
        }
        set
        {
            trick = value;
        }
    }

    public int GetTrickScore
    {
        get { return TotalScore; }
    }

    public bool CheckForTricks
    {
        get
        {
            return checkForTricks;
        }
        set
        {
            checkForTricks = value;
        }
    }

    public void SaveCheckpointScore()
    {
        lastCheckpointScores = TotalScore;
    }

    /// <summary>
    /// Restores only TotalScore from the last checkpoint snapshot. Counts and best results are not
    /// rolled back.
    /// </summary>
    public void BackToLastCheckpointScore()
    {
        TotalScore = lastCheckpointScores;
    }

    /// <summary>
    /// The first call of a run fixes the start X. Later calls return the absolute X distance from
    /// that start, so travel in either direction counts.
    /// </summary>
    private float AddDistanceCounter()
    {
        if (!IsCountingWhelly)
        {
            StrartDistanceCount = Bike.transform.position.x;
        }
        IsCountingWhelly = true;
        return Mathf.Abs(Bike.transform.position.x - StrartDistanceCount);
    }

    /// <summary>
    /// For example, a wheelie started at X 0 goes airborne at X 10 and lands at X 15. The start
    /// becomes 5, so the measured distance is 15 - 5 = 10.
    /// </summary>
    private void SubDistanceCounter()
    {
        StrartDistanceCount += Bike.transform.position.x - AirPoint;
    }

    /// <summary>
    /// Captures the take-off X only once per airborne stretch.
    /// </summary>
    private void AddFlyPoint()
    {
        if (!isInAir)
        {
            AirPoint = Bike.transform.position.x;
        }
        isInAir = true;
    }

    /// <summary>
    /// Clears the per-trick counters, but the landing branch handles curAngleZ and lastFwd.
    /// </summary>
    private void ResetCount()
    {
        CurrentTrickScore = 0;		
        FrontFlipCount = 0;
        BackFlipCount = 0;
        WhellyDistance = 0;
        TimeCount = 0;		
        IsCountingWhelly = false;
        isInAir = false;
		WasFlip = false;
		Timer.HideTimerInTime(1f);		
		SingletonePrefab<TricksNotificationController>.Instance.ResetLastTrick();
    }

    /// <summary>
    /// Sends one analytics event for each trick kind with a nonzero count, labelled with that
    /// trick's constant. It also sends a total event labelled with the current bike id, even when
    /// the total is 0.
    /// </summary>
    public void SendTricksInfo()
    {
        int numTrack = NonMonoSingleton<TracksConfig>.Instance.CurrentTrack.TrackNumber;
        if (BackWeelieGlobalCount > 0)
            ST_AnalyticManager.SendEvent("Trick on track " + numTrack, BackWheelie, BackWeelieGlobalCount.ToString());

        if (FrontWheelieGlobalCount > 0)
            ST_AnalyticManager.SendEvent("Trick on track " + numTrack, NoseWheelie, FrontWheelieGlobalCount.ToString());

        if (BackFlipGlobalCount > 0)
            ST_AnalyticManager.SendEvent("Trick on track " + numTrack, BackFlip, BackFlipGlobalCount.ToString());

        if (FrontFlipGlobalCount > 0)
            ST_AnalyticManager.SendEvent("Trick on track " + numTrack, FrontFlip, FrontFlipGlobalCount.ToString());

        int count = BackWeelieGlobalCount + FrontWheelieGlobalCount + BackFlipGlobalCount + FrontFlipGlobalCount;
        ST_AnalyticManager.SendEvent("Trick on track " + numTrack, Singletone<PlayerData>.Instance.CurrentBikeId, count.ToString());
    }

    /// <summary>
    /// Adds the trick's score to TotalScore, counts the trick, updates the best distance or flip
    /// count for its kind and grants a race-time bonus. For example, a 12-unit nose wheelie gives
    /// 12 × 0.03 = 0.36.
    /// </summary>
    private void SaveScore()
    {
        TotalScore += CurrentTrickScore;
        if (Trick == Tricks.wheelie)
        {
            BackWeelieGlobalCount++;
            if (WhellyDistance > BackWheelieBestResult)
            {
                BackWheelieBestResult = WhellyDistance;
            }

			var bonus = WhellyDistance * WheelieCoef;
			RaceTimer.Instance.AddBonusTime(bonus);
            
        }
        else if (Trick == Tricks.nosewheelie)
        {
            FrontWheelieGlobalCount++;
            if (WhellyDistance > FrontWheelieBestResult)
            {
                FrontWheelieBestResult = WhellyDistance;
            }

			var bonus = WhellyDistance * FrontWheelieCoef;
			RaceTimer.Instance.AddBonusTime(bonus);
        }
        else if (Trick == Tricks.backflip)
        {
            BackFlipGlobalCount++;
            if (BackFlipCount > BackFlipBestResult)
            {
                BackFlipBestResult = BackFlipCount;
            }

			var bonus = BackFlipCount * BackFlipsCoef;
			RaceTimer.Instance.AddBonusTime(bonus);
        }
        else if (Trick == Tricks.frontflip)
        {
            FrontFlipGlobalCount++;
            if (FrontFlipCount > FrontFlipBestResult)
            {
                FrontFlipBestResult = FrontFlipCount;
            }

			var bonus = FrontFlipCount * FrontFlipsCoef;
			RaceTimer.Instance.AddBonusTime(bonus);
        }
    }
}
