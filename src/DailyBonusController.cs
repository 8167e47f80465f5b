/*
 * Runs the daily login bonus: a streak of up to seven days that is updated once per calendar day,
 * with coins each day and a bike on day seven. Start updates the streak and stamps today's claim
 * as soon as the object loads, then waits for the garage to reach SelectLoc before showing the
 * panel. HideDailyBonus then pays out. Days are counted as whole local days since
 * DateTime.MinValue, so comparing two stored indices tells whether they fall on consecutive days.
 */
using System;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;


public class DailyBonusController : MonoBehaviour
{
    private const int MAX_BONUS_PROGRESS = 7;

    public GameObject DailyPanel;
    public GameObject BackgroundPanel;
    public List<GameObject> YellowPoints = new List<GameObject>();
    public List<GameObject> BluePoints = new List<GameObject>();
    public GameObject Day7Bike;
    public GameObject Day7Coins;

    public List<Text> CoinsQuanity = new List<Text>();

    public static bool dailyBonsuaTime = false;

    void Start()
    {
        // A bonus already claimed today removes this object, so the panel cannot appear twice in
        // one day.
        if (IsTodaysBonusClaimed)
        {
            Destroy(gameObject);
            return;
        }
        // The streak continues only if the last claim set today as the next claim day, which means
        // it was made yesterday. For example, progress 3 claimed yesterday becomes 4. A missed
        // day, or a streak already at 7, falls to the else branch and restarts at 1.
        if (CurrentDayIndex == Singletone<PlayerData>.Instance.NextClaimDay && Singletone<PlayerData>.Instance.DailyBonusProgress < MAX_BONUS_PROGRESS)
        {
            Singletone<PlayerData>.Instance.DailyBonusProgress++;
            // The best streak and its analytics event change only when a new record is reached.
            if (Singletone<PlayerData>.Instance.DailyBonusProgress > Singletone<PlayerData>.Instance.DailyBonusMaxStrick)
            {
                Singletone<PlayerData>.Instance.DailyBonusMaxStrick = Singletone<PlayerData>.Instance.DailyBonusProgress;

                var param = new Dictionary<string, object>();
                param.Add("Strick", Singletone<PlayerData>.Instance.DailyBonusMaxStrick);
                ST_AnalyticManager.SendEvent( EventName.DailyBonus , param);
            }
        }

        else
            Singletone<PlayerData>.Instance.DailyBonusProgress = 1;


        // The claim is recorded here, before the panel is shown, so reopening the scene today hits
        // the early return above.
        Singletone<PlayerData>.Instance.LastClaimDay = CurrentDayIndex;
        Singletone<PlayerData>.Instance.NextClaimDay = NextDayIndex;
        SetBonusCoinsQuantity();

        Singletone<PlayerData>.Instance.GarageStateChanged += ShowDailyBonus;
    }

    public void ShowDailyBonus()
    {
        Debug.Log("+++ ShowDailyBonus");
		// Garage state changes before SelectLoc are ignored. The handler removes itself on the
		// first SelectLoc, so the panel is shown once.
		if(Singletone<PlayerData>.Instance.GarageState == GarageStates.SelectLoc)
		{
			dailyBonsuaTime = true;
			Adunion4Unity.Instance.HiddenVideoIcon();
			Singletone<PlayerData>.Instance.GarageStateChanged -= ShowDailyBonus;
			ShowDailyBonus(Singletone<PlayerData>.Instance.DailyBonusProgress);
		}
		
    }

    public void ShowDailyBonus(int day_number)
    {
        try
        {
            DailyPanel.SetActive(true);
            BackgroundPanel.SetActive(true);
            SetProgressByDay(day_number);
            // Once the day-seven bike has been earned, the seventh slot shows coins instead of the
            // bike.
            if (Singletone<PlayerData>.Instance.DailyBonusBike)
            {
                Day7Coins.SetActive(true);
                Day7Bike.SetActive(false);
            }
            else
            {
                Day7Coins.SetActive(false);
                Day7Bike.SetActive(true);
            }
        }
        catch (Exception e)
        {
            Debug.LogError(e.Message);
        }
    }

    public void HideDailyBonus()
    {
        Debug.Log("+++ HideDailyBonus");
        Adunion4Unity.Instance.ShowCoinIcon(100, 20);
        dailyBonsuaTime = false;
        // Day seven without the bike unlocks the "nitroking" bike and pays no coins. Every other
        // case pays the coins of the template for the current progress.
        if (!Singletone<PlayerData>.Instance.DailyBonusBike && Singletone<PlayerData>.Instance.DailyBonusProgress == MAX_BONUS_PROGRESS)
        {
            var tpl = NonMonoSingleton<BikesConfig>.Instance.GetBikeTemplate("nitroking");
            Singletone<UnlockController>.Instance.ProcessUnlockBike(tpl);
            Singletone<PlayerData>.Instance.DailyBonusBike = true;
        }
        else
        {
            var tpl = NonMonoSingleton<DailyBonusConfig>.Instance.GetDailyBonusTplByProgress(Singletone<PlayerData>.Instance.DailyBonusProgress);
            Singletone<MoneyController>.Instance.AddMoney(tpl.Coins, ST_MoneyRewardType.DailyBonus);
        }
        gameObject.SetActive(false);
        BackgroundPanel.SetActive(false);
    }

    public int CurrentDayIndex
    {
        get
        {
            return (DateTime.Now.Date - DateTime.MinValue).Days;
        }
    }

    public int NextDayIndex
    {
        get
        {
            DateTime day = DateTime.Now;
            day = day.AddDays(1);
            return (day.Date - DateTime.MinValue).Days;
        }
    }

    public bool IsTodaysBonusClaimed
    {
        get
        {
            int lastClaimDay = Singletone<PlayerData>.Instance.LastClaimDay;
            return CurrentDayIndex == lastClaimDay;
        }
    }

    void SetBonusCoinsQuantity()
    {
        for (int i = 0; i < MAX_BONUS_PROGRESS; i++)
        {
            // Templates are read by zero-based index 0 to 6, so CoinsQuanity needs at least seven
            // entries.
            CoinsQuanity[i].text = NonMonoSingleton<DailyBonusConfig>.Instance.GetDailyBonusTpl(i).Coins.ToString();
        }

    }

    void SetProgressByDay(int day)
    {
        // Only days 1 to 7 are drawn. For day 3, yellow points 0, 1 and 2 turn on and blue point 2
        // marks today.
        if (day > MAX_BONUS_PROGRESS || day < 1)
            return;
        for (int i = 0; i < day; i++)
        {
            YellowPoints[i].SetActive(true);
        }
        int blueIndex = day - 1;
        BluePoints[blueIndex].SetActive(true);

    }

}
