/*
 * Runs the menu side of the daily challenge: a calendar of cells, a per-stage cooldown timer, a
 * race button and the stock of attempts stored in PlayerData. Start caches the progress and
 * computes when the next stage opens. It then polls CheckDailyState once a second to switch
 * between the race button, the countdown and the finished message. The remaining methods read and
 * write the shared PlayerData fields and are also called where a GamePlayController exists. In
 * that case Start returns early and the menu UI is never updated.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.UI;

public class DailyChallengeController : Singletone<DailyChallengeController>
{
    public List<DailyChallengeCell> Cells = new List<DailyChallengeCell>();
    public GameObject ButtonRace;
    public Text TimerText;
    public Text EffortsQuantity;
    public GameObject Callendar;

    private int Progress;
    private DateTime TimeTarget;
    private string LocalizedTimerText;
    private string LocalizedDailyFinished;
    private bool DailyFinished;
    private bool IsInGame = false;

    void Start()
    {
        if (Singletone<GamePlayController>.HasInstance)
        {
            IsInGame = true;
            return;
        }

        EffortsQuantity.text = GetEfforts().ToString();
        Progress = Singletone<PlayerData>.Instance.DailyChallengeProgress;
        var lastSessionDate = Singletone<PlayerData>.Instance.LastChallengeDate;
        var minutes = NonMonoSingleton<DailyChallengeConfig>.Instance.GetCurrentDailyChallengeTplByProgress(Progress).MinutesToNext;
        // The next stage opens MinutesToNext minutes after the last session, counted from the
        // template at the cached progress.
        TimeTarget = lastSessionDate.AddMinutes(minutes);
        UpdateCellsUI(Progress);

        LocalizationController.LocalizationUpdated += HandleLocalizationUpdated;
        HandleLocalizationUpdated();

        // Starts the once-per-second timer and button refresh, after the localized timer strings
        // have been loaded on the line before.
        InvokeRepeating("CheckDailyState", 1, 1);
    }

    void OnDestroy()
    {
        LocalizationController.LocalizationUpdated -= HandleLocalizationUpdated;
    }

    void HandleLocalizationUpdated()
    {
        LocalizedTimerText = SA_Singleton<LocalizationController>.instance.GetLocalizedString("daily_timer");
        LocalizedDailyFinished = SA_Singleton<LocalizationController>.instance.GetLocalizedString("daily_challenge_finished");

        // DailyFinished is only ever set to true, once progress reaches the configured number of
        // days.
        if (NonMonoSingleton<DailyChallengeConfig>.Instance.GetDaylyDays() == Progress)
        {
            DailyFinished = true;
        }
    }

    /// <summary>
    /// Refills attempts and restarts the cooldown from now without advancing the stage.
    /// </summary>
    public void RemainProgress()
    {
        RestoreEfforts();
        Singletone<PlayerData>.Instance.LastChallengeDate = System.DateTime.Now;
    }

    public void IncrementProgress()
    {
        // Progress stops at the configured day count, and later calls change nothing.
        if (NonMonoSingleton<DailyChallengeConfig>.Instance.GetDaylyDays() <= Singletone<PlayerData>.Instance.DailyChallengeProgress)
            return;
        Singletone<PlayerData>.Instance.DailyChallengeCurrentProgressCounter = 0;
        Singletone<PlayerData>.Instance.DailyChallengeProgress += 1;
        RestoreEfforts();
        Singletone<PlayerData>.Instance.LastChallengeDate = System.DateTime.Now;

        Singletone<ST_GameServiceManager>.Instance.UnlockAchievement(ST_GameServiceManager.Challenger_Achievment);
    }


    public int GetProgress()
    {
        return Singletone<PlayerData>.Instance.DailyChallengeProgress;
    }

    public int GetEfforts()
    {
        return Singletone<PlayerData>.Instance.DailyChallengeProgressEfforts;
    }

    public void RestoreEfforts()
    {
        // Refills attempts to the HelmsQuantity of the current template and does not add to the
        // remaining attempts.
        Singletone<PlayerData>.Instance.DailyChallengeProgressEfforts = NonMonoSingleton<DailyChallengeConfig>.Instance.GetCurrentDailyChallengeTpl.HelmsQuantity;
    }

    public void DecrementEfforts()
    {
        Singletone<PlayerData>.Instance.DailyChallengeProgressEfforts -= 1;
        // Attempts never go below zero, however many times this is called.
        if (Singletone<PlayerData>.Instance.DailyChallengeProgressEfforts < 0)
            Singletone<PlayerData>.Instance.DailyChallengeProgressEfforts = 0;
    }

    public int GetReward()
    {
        return NonMonoSingleton<DailyChallengeConfig>.Instance.GetCurrentDailyChallengeTpl.CoinsQuantity;
    }

    public void ShowCallendar()
    {
        Callendar.SetActive(true);
    }

    public void HideCallendar()
    {
        Callendar.SetActive(false);
    }

    public void GoOnTrack()
    {
        SA_Singleton<LevelLoader>.instance.LoadDailyTrack();
    }


    //--- private

    void UpdateCellsUI(int progress)
    {
        // For progress 2, cells 0 and 1 are done, cell 2 is current and the rest are empty.
        if (progress < 0)
            return;

        for (int i = 0; i < Cells.Count; i++)
        {
            if (i < progress)
            {
                Cells[i].SetDoneCell();
            }
            else
                if (i == progress)
                {
                    Cells[i].SetCurrentCell();
                }
                else
                    Cells[i].SetEmptyCell();
        }
    }




    void SetTimerText(string txt)
    {
        TimerText.text = txt;
    }

    void SetTimerText(System.TimeSpan time)
    {
        // TimeSpan.Hours leaves out whole days, so a wait of 25 hours 5 minutes shows as 01:05:00.
        string timeText = string.Format("{0:00}:{1:00}:{2:00}", time.Hours, time.Minutes, time.Seconds);
        TimerText.text = LocalizedTimerText + " " + timeText;
    }


    bool IsChallengeAvaliable()
    {
        // The first stage is open at once. Later stages open only after TimeTarget, which is
        // cached in Start.
        if (Progress == 0 || TimeTarget < System.DateTime.Now)
        {
            return true;
        }

        return false;
    }

    void CheckDailyState()
    {
        if (IsInGame)
            return;

        // The finished state wins over the timer and keeps the race button hidden.
        if (DailyFinished)
        {
            TimerText.gameObject.SetActive(true);
            ButtonRace.SetActive(false);
            SetTimerText(LocalizedDailyFinished);
            return;
        }


        if (IsChallengeAvaliable())
        {
            TimerText.gameObject.SetActive(false);
            ButtonRace.SetActive(true);
        }
        else
        {
            TimerText.gameObject.SetActive(true);
            ButtonRace.SetActive(false);
            var timeLeft = TimeTarget - System.DateTime.Now;
            SetTimerText(timeLeft);
        }
    }
}
