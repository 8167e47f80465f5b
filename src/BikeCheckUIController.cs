/*
 * Runs the pre-race check screen. Start reads the current bike and track, then staggers coroutines
 * that reveal top speed, grip, acceleration and stability at 0.5, 1.5, 2.5 and 3.5 s, show the
 * difficulty verdict at 4.5 s and hide the panel at 6 s. Each stat passes when the bike value is
 * at least the track value. A Go press from GameUIController calls QuickToEnd, which cancels the
 * pending steps and shows the final state at once; _IsAnimated makes that fast-forward happen at
 * most once.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;


public class BikeCheckUIController : Singletone<BikeCheckUIController>
{
    /// <summary>
    /// Initialised with an empty lambda so Hide can raise it when nobody has subscribed.
    /// </summary>
    public event Action OnBikeCheckingFinished = () => { };
    public Camera CanvasCamera;
    public GameObject CheckingIdle;

    public Text BikeCheckTitle;
    public Text BikeCheckStatus;
    public Text BikeUpgradeNeeded;

    public Image StatusNormal;
    public Image StatusMedium;
    public Image StatusHard;

    public BikeCheckStatsController TopSpeedController;
    public BikeCheckStatsController GripController;
    public BikeCheckStatsController AccelerationController;
    public BikeCheckStatsController StabilityController;

    private Animator animator;
    private TrackTemplate track;
    private BikeTemplate bike;

    private Coroutine _TopSpeedCoroutine;
    private Coroutine _GripCoroutine;
    private Coroutine _AccelerationCoroutine;
    private Coroutine _StabilityCoroutine;
    private Coroutine _LevelDiffCoroutine;
    private Coroutine _FinishCheckCoriutine;

    /// <summary>
    /// Set by QuickToEnd or DisableSelf; once it is true, further Go presses do nothing.
    /// </summary>
    private bool _IsAnimated;

    private void Awake()
    {
        // Subscribed here and removed in OnDestroy, so the handler is not left on GameUIController
        // after this object is destroyed.
        Singletone<GameUIController>.Instance.OnGoPress += HandleOnGoPress;
        BikeUpgradeNeeded.enabled = false;
        LocalizationController.LocalizaTextFiled(BikeCheckTitle, "bike_check_title");

        animator = GetComponent<Animator>();
    }

    private void HandleOnGoPress()
    {
        QuickToEnd();
    }

    private void Start()
    {
        // bike and track are only set here, so QuickToEnd needs Start to have run first.
        track = NonMonoSingleton<TracksConfig>.Instance.CurrentTrack;
        bike = NonMonoSingleton<BikesConfig>.Instance.CurrentBike;

        // Each delay is one second after the previous stat's, so the rows reveal one by one.
        _TopSpeedCoroutine = StartCoroutine(TweenStatsUI(TopSpeedController, bike.CurrentStats.TopSpeed, track.TopSpeed, .5f));
        _GripCoroutine = StartCoroutine(TweenStatsUI(GripController, bike.CurrentStats.Grip, track.Grip, 1.5f));
        _AccelerationCoroutine = StartCoroutine(TweenStatsUI(AccelerationController, bike.CurrentStats.Acceleration, track.Acceleration, 2.5f));
        _StabilityCoroutine = StartCoroutine(TweenStatsUI(StabilityController, bike.CurrentStats.Stability, track.Stability, 3.5f));

        _LevelDiffCoroutine = StartCoroutine(SetLevelDiffUI(track.Difficulty, 4.5f));
        _FinishCheckCoriutine = StartCoroutine(FinishChecking(track.Difficulty, 4.5f));

        StartCoroutine(DisableSelf(6));
    }

    private void OnDestroy()
    {
        // Only unsubscribes when the GameUIController singleton still reports an instance.
        if (Singletone<GameUIController>.HasInstance)
        {
            Singletone<GameUIController>.Instance.OnGoPress -= HandleOnGoPress;
        }
    }

    public void Show()
    {
        animator.SetBool("Visible", true);
    }

    public void Hide()
    {
        if (animator.GetBool("Visible"))
        {
            animator.SetBool("Visible", false);
        }

        // Raised on every call, even when the Visible flag was already false.
        OnBikeCheckingFinished();
    }

    public void EnableUI(bool enabled)
    {
        CanvasCamera.enabled = enabled;
    }

    public void QuickToEnd()
    {
        if (_IsAnimated)
        {
            return;
        }

        _IsAnimated = true;

        // Each call stops the tween coroutine and both child animations before writing the final
        // values, so a late coroutine step cannot overwrite them.
        SetStatsUIController(_TopSpeedCoroutine, TopSpeedController, bike.CurrentStats.TopSpeed, track.TopSpeed);
        SetStatsUIController(_GripCoroutine, GripController, bike.CurrentStats.Grip, track.Grip);
        SetStatsUIController(_AccelerationCoroutine, AccelerationController, bike.CurrentStats.Acceleration, track.Acceleration);
        SetStatsUIController(_StabilityCoroutine, StabilityController, bike.CurrentStats.Stability, track.Stability);

        StopCoroutine(_LevelDiffCoroutine);
        SetLevelDiff();

        StopCoroutine(_FinishCheckCoriutine);
        IndicateFinish();
    }

    private void SetStatsUIController(Coroutine routine, BikeCheckStatsController uiController, int bikeStat, int trackStat)
    {
        StopCoroutine(routine);
        uiController.StopAnimation();
        uiController.UIController.StopAnimation();

        // Equal values pass: bike grip 5 against track grip 5 shows ImageOk.
        uiController.SetStatusImmediate(bikeStat >= trackStat);
        uiController.UIController.SetLevel(bikeStat, trackStat);
    }

    private IEnumerator TweenStatsUI(BikeCheckStatsController ui, int bikeStat, int trackStat, float delay = 0)
    {
        yield return new WaitForSeconds(delay);
        SetStatsLevel(ui, bikeStat, trackStat);
        yield return null;
    }
    
    private void SetStatsLevel(BikeCheckStatsController ui, int bikeStat, int trackStat)
    {
        ui.UIController.SetLevelAnimated(bikeStat, trackStat);
        // The verdict image appears one second after the bar animation starts.
        ui.SetStatus(bikeStat >= trackStat, 1);
    }

    private IEnumerator SetLevelDiffUI(LevelDifficulty difficulty, float delay)
    {
        yield return new WaitForSeconds(delay);
        SetLevelDiff();
        yield return null;
    }

    private void SetLevelDiff()
    {
        // Hides the idle indicator and enables only the image for the track's difficulty; any
        // other enum value enables none.
        CheckingIdle.SetActive(false);

        switch (track.Difficulty)
        {
            case LevelDifficulty.Easy:
                StatusNormal.enabled = true;
                break;
            case LevelDifficulty.Medium:
                StatusMedium.enabled = true;
                break;
            case LevelDifficulty.Hard:
                StatusHard.enabled = true;
                break;
        }
    }

    private IEnumerator FinishChecking(LevelDifficulty difficulty, float delay)
    {
        yield return new WaitForSeconds(delay);
        IndicateFinish();
        yield return null;
    }

    private void IndicateFinish()
    {
        // The font is refreshed from LocalizationController for this Text before the text is set.
        BikeCheckStatus.font = LocalizationController.instance.GetFont(BikeCheckStatus);

        switch (track.Difficulty)
        {
            case LevelDifficulty.Easy:
                BikeCheckStatus.color = new Color(0.76f, 1, 0);
                BikeCheckStatus.text = LocalizationController.instance.GetLocalizedString("bike_check_easy");
                break;
            case LevelDifficulty.Medium:
                BikeCheckStatus.color = new Color(0.996f, 0.863f, 0);
                BikeCheckStatus.text = LocalizationController.instance.GetLocalizedString("bike_check_medium");
                break;
            case LevelDifficulty.Hard:
                BikeCheckStatus.color = new Color(1, 0, 0);
                BikeCheckStatus.text = LocalizationController.instance.GetLocalizedString("bike_check_hard");

                // Only Hard reveals the upgrade hint that Awake hid.
                BikeUpgradeNeeded.enabled = true;
                break;
        }
    }

    private IEnumerator DisableSelf(float delay)
    {
        yield return new WaitForSeconds(delay);

        // Marking the check as done first means a Go press after the timeout does not rerun
        // QuickToEnd.
        _IsAnimated = true;
        Hide();

        yield return null;
    }
}
