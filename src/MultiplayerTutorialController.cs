/*
 * Tracks multiplayer unlock progress as a state stored in PlayerData. The tutorial starts only
 * from NotStarted, once enough tracks are open. Each GoNextStep moves the state on by one until
 * Ended and raises TutorialStateChanged, and IsLocked is true only until that first step.
 */
using System;

public static class MultiplayerTutorialController
{
    /// <summary>
    /// Starting with an empty delegate lets the event be raised even with no subscribers.
    /// </summary>
    public static event Action TutorialStateChanged = delegate {};
    
    public static bool IsLocked()
    {
        return GetCurrentState() == MultiplayerTutorialState.NotStarted;
    }
    
    public static void GoNextStep()
    {
        if (GetCurrentState () != MultiplayerTutorialState.Ended)
        {
            // The state steps by one enum value, so the order of the enum's members is the
            // tutorial order.
            Singletone<PlayerData>.Instance.TutorialMultiplayerState += 1;
            UnityEngine.Debug.Log("New tutorial state is " + Singletone<PlayerData>.Instance.TutorialMultiplayerState.ToString());
            TutorialStateChanged();
        }
    }

    public static void TryStartMultiplayerTutorial()
    {
        if (GetCurrentState() == MultiplayerTutorialState.NotStarted && TracksAmountTermIsDone())
        {
            GoNextStep();
        }
    }

    public static bool IsTutorInProgress()
    {
        return GetCurrentState() == MultiplayerTutorialState.InProgress;
    }

    private static MultiplayerTutorialState GetCurrentState()
    {
        return Singletone<PlayerData>.Instance.TutorialMultiplayerState;
    }

    private static bool TracksAmountTermIsDone()
    {
        int unlockedTracksAmount = 0;
        foreach (TrackTemplate trackTpl in NonMonoSingleton<TracksConfig>.Instance.Tracks.Values)
        {
            if (trackTpl.State != TrackState.Closed)
                unlockedTracksAmount++;

            // Counting stops at the 11th open track; e.g. 10 open tracks return false.
            if (unlockedTracksAmount == 11)
                return true;
        }
        return false;
    }
}
