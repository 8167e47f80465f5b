/*
 * While the child trigger reports slow motion, applies a slowed time scale every physics step.
 * When the trigger ends slow motion, time goes back to normal. A game restart forces the trigger
 * off.
 */
using UnityEngine;

public class SlowMotionBox : MonoBehaviour
{
    SlowMotionBoxTriger triger;
    public float SlowMotionScale = 0.5f;

    void Awake()
    {
        triger = GetComponentInChildren<SlowMotionBoxTriger>();
        triger.OnSlowMotionDeactivated += OnSlowMotionDeactivated;

        Singletone<GamePlayController>.Instance.OnRestartAction += OnRestartAction;
    }

    void FixedUpdate()
    {
        // Set again on every physics step while active, and not applied while the UI is paused.
        if (triger.IsSlowMoutionActive && !Singletone<GameUIController>.Instance.IsPaused)
        {
            TimeManager.SetTimeScale(SlowMotionScale, true);
        }
    }

    void OnRestartAction()
    {
        triger.DeactivateSlowMotion();
    }

    void OnSlowMotionDeactivated()
    {
        TimeManager.SetTimeScale(1f, true);
    }
}
