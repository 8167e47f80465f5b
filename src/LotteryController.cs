/*
 * Runs a once-a-day prize wheel. The player drags the wheel with the pointer, and a fast enough
 * release starts a timed spin whose resting angle picks a sector reward from LotteryConfig. A spin
 * is available when a day has passed since PlayerData.LastLotteryDate, or once after a rewarded
 * video. While the wheel is hidden, FixedUpdate uses that state to pick the garage TV programme;
 * while it is shown, FixedUpdate refreshes the label, overlay and ad button. PointDown,
 * FixedUpdate and PointUp share the drag fields, then DoSpin runs GiveReward and SetLotteryStates,
 * which stamps the date or uses up the ad spin.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

public class LotteryController : SingletonePrefab<LotteryController>
{
    public Camera LotteryCamera;
    public GameObject Wheel;
    public GameObject LotteryPanel;
    public GameObject AdButton;
    public GameObject SpinWheelLabel;
    public GameObject DarkBackground;
    public GameObject RewardPanel;
    public Image RewardImage;
    public Sprite CoinsSprite, BikeSprite, HelmetSprite;
    public Text RewardName;
    /// <summary>
    /// Ascending sector boundary angles in degrees, read by GetSector; the wheel's z angle must
    /// fall strictly between two neighbouring entries to match a sector.
    /// </summary>
    public List<float> AngleList = new List<float>();
    public List<Text> SectorsValuesList = new List<Text>();
    /// <summary>
    /// Maps normalised spin time 0..1 to the fraction of the total spin angle already covered;
    /// DoSpin multiplies its value by that angle.
    /// </summary>
    public AnimationCurve animationCurve;

    
    private Text SpinWheelLabelText;
    private Transform WheelTransform;
    private bool IsPointerDown;
    private bool LotteryOnScreen;
    private float StartAngle;
    private Vector2 WheelPosition;
    private Vector3 StartRotation;
    /// <summary>
    /// Sign applied to the release speed in PointUp: -1 or 1 from the last drag step, reset to 0
    /// when a spin ends.
    /// </summary>
    private int RotationDirection;
    private float PointerDownTime;
    private bool spinning;
    /// <summary>
    /// Grants one spin outside the 24-hour rule after a rewarded video; cleared by IsDayPassed once
    /// a full day has gone, or by SetLotteryStates when that spin is used.
    /// </summary>
    private bool IsAvailableByRestore;
    /// <summary>
    /// Moment the next daily spin opens, LastLotteryDate plus 24 hours; it only drives the
    /// countdown text.
    /// </summary>
    private DateTime TargetTime;

    void Awake()
    {
        WheelTransform = Wheel.transform;
        SpinWheelLabelText = SpinWheelLabel.GetComponent<Text>();
    }

    void Start()
    {
        SetTargetTime();
    }

    void FixedUpdate()
    {
        if(LotteryOnScreen)
        {
            if(IsPointerDown)
            {
                // While held, the wheel's z rotation is its rotation at PointDown plus the change
                // in pointer angle around the wheel's screen centre, converted from radians to
                // degrees.
                Vector2 pointerPosition = (Vector2) Input.mousePosition - WheelPosition;
                float angle = Mathf.Atan2(pointerPosition.y, pointerPosition.x);
                Vector3 rotation = StartRotation;
                rotation.z += (angle - StartAngle) * Mathf.Rad2Deg;

                // Signed difference between the current and new angle, wrapped into -180..180 so
                // crossing 0/360 does not flip the sign; a positive value means the drag turns the
                // wheel to a lower angle, so the direction becomes -1.
                float targetAngle = ClampAngle(WheelTransform.eulerAngles.z - rotation.z);
                if(targetAngle > 0)
                {
                    RotationDirection = -1;
                }
                else
                {
                    RotationDirection = 1;
                }
                WheelTransform.eulerAngles = rotation;
            }
            else
            {
                // Runs every physics step so the countdown text and overlay update live.
                CheckLotteryStates();
            }
        }
        else
        {
            if(IsLotteryAvaliable())
            {
                Singletone<GarageTVController>.Instance.ShowProgramme(TVProgramme.lottery);
            }
            else
            {
                Singletone<GarageTVController>.Instance.ShowProgramme(TVProgramme.football);
            }
        }
    }

    private void UpdateLocalizationLabels()
    {
        SpinWheelLabelText.text = LocalizationController.Instance.GetLocalizedString("spin_wheel_effort");
    }

    private void SetTargetTime()
    {
        DateTime lastTime = Singletone<PlayerData>.Instance.LastLotteryDate;
        TargetTime = lastTime.AddHours(24);
    }

    private bool IsLotteryAvaliable()
    {
        // IsDayPassed runs first and may clear IsAvailableByRestore as a side effect before the
        // flag is read.
        if(IsDayPassed() || IsAvailableByRestore)
        {
            return true;
        }
        return false;
    }

    private bool IsDayPassed()
    {
        TimeSpan passed = DateTime.Now - Singletone<PlayerData>.Instance.LastLotteryDate;

        // Days counts whole days, so this turns true only after 24 full hours; for example, 23 h
        // 59 min gives 0.
        if(passed.Days > 0)
        {
            // A new day also cancels any unused ad spin and clears the persisted restored flag, so
            // the extra spin cannot be carried over.
            Singletone<PlayerData>.Instance.LotteryWasRestored = false;
            IsAvailableByRestore = false;
            return true;
        }
        return false;
    }

    public void CheckLotteryStates()
    {
        if(IsLotteryAvaliable())
        {
            SpinWheelLabelText.text = LocalizationController.Instance.GetLocalizedString("spin_wheel_effort");
            DarkBackground.SetActive(false);
            RewardPanel.SetActive(false);
            AdButton.SetActive(false);
        }
        else
        {
            DarkBackground.SetActive(true);
            // Remaining time until TargetTime; SetTimerText shows only its hours, minutes and
            // seconds.
            TimeSpan targetTimer = TargetTime - DateTime.Now;
            SetTimerText(targetTimer);
            if (!IsAvailableByRestore && Singletone<PlayerData>.Instance.LotteryWasRestored)
            {
                AdButton.SetActive(true);
            }
            else
            {
                AdButton.SetActive(true);
            }
        }
    }

    public void SetLotteryStates()
    {
        if(IsAvailableByRestore)
        {
            // A spin granted by the ad is used up without moving LastLotteryDate, so the daily
            // timer keeps running from the earlier spin.
            IsAvailableByRestore = !IsAvailableByRestore;
        }
        else
        {
            Singletone<PlayerData>.Instance.LastLotteryDate = DateTime.Now;
        }
        SetTargetTime();
    }

    public void ShowLottery()
    {
        LotteryOnScreen = true;
        LotteryPanel.SetActive(true);
    }

    public void HideLottery()
    {
        LotteryOnScreen = false;
        RewardPanel.SetActive(false);
        LotteryPanel.SetActive(false);
    }

    public void RestoreEffortsByAd()
    {
        IsAvailableByRestore = true;
        Singletone<PlayerData>.Instance.LotteryWasRestored = true;
    }

    public void PointDown()
    {
        // Drags are ignored while a spin coroutine is running.
        if(spinning) return;
        StartRotation = WheelTransform.eulerAngles;
        // Wheel centre in screen pixels through the lottery camera, so it can be compared with
        // Input.mousePosition.
        WheelPosition = LotteryCamera.WorldToScreenPoint(WheelTransform.position);

        Vector2 pointerPosition = (Vector2) Input.mousePosition - WheelPosition;
        StartAngle = Mathf.Atan2(pointerPosition.y, pointerPosition.x);
        PointerDownTime = Time.time;
        IsPointerDown = true;
    }

    public void PointUp()
    {
        if(spinning) return;
        IsPointerDown = false;
        // Release speed is the Euler-angle distance dragged divided by the drag duration, scaled
        // by 1.5. For example, 100 degrees in 0.4 s gives 1.5 × 250 = 375, which is above 300, so
        // a 5-second spin of 375 degrees times the curve starts in RotationDirection. Slower
        // releases leave the wheel where it was dropped.
        float timer = Time.time - PointerDownTime;
        float speed = Vector3.Distance(StartRotation, WheelTransform.eulerAngles);
        float angle = 1.5f * (speed / timer);

        if (angle > 300)
        {
            StartCoroutine(DoSpin(5f, angle * RotationDirection));
        }
    }

    private int GetSector()
    {
        float currentAngle = WheelTransform.eulerAngles.z;
        int currentSector = 0;
        // Walks consecutive boundary pairs, with currentSector trailing i by one; for boundaries
        // {0, 45, 90} and z = 60 it returns 2. If no pair matches, for example when z lands
        // exactly on a boundary, sector 1 is returned.
        for (int i = 1; i < AngleList.Count; i++)
        {
            if (currentAngle > AngleList[currentSector] && currentAngle < AngleList[i])
            {
                return i;
            }
            else
            {
                currentSector++;
            }
        }
        return 1;
    }

    private int GetSectorIndex()
    {
        // Converts the 1-based sector into the 0-based index passed to LotteryConfig; the example
        // above gives 1.
        return GetSector() - 1;
    }

    private IEnumerator DoSpin(float time, float angle)
    {
        spinning = true;
        float timer = 0.0f;
        float startAngle = WheelTransform.eulerAngles.z;
        while (timer < time)
        {
            // Each frame sets the wheel to its start angle plus the curve value times the total
            // angle, so the curve shape sets the easing and its end value sets how far the wheel
            // travels.
            float animAngle = animationCurve.Evaluate(timer / time);
            float endAngle = animAngle * angle;
            WheelTransform.eulerAngles = new Vector3(0 , 0 , endAngle + startAngle);
            timer += Time.deltaTime;
            yield return 0;
        }
        spinning = false;
        RotationDirection = 0;
        // The reward is read from the wheel's final angle, so it must come after the loop;
        // SetLotteryStates then stamps or uses up availability.
        GiveReward();
        SetLotteryStates();
    }

    private void CreateCoinsReward(LotteryTemplate tpl)
    {
        RewardImage.overrideSprite = CoinsSprite;
        RewardName.text = "+" + tpl.LotteryRewardQuantity + " " + LocalizationController.Instance.GetLocalizedString("coins_many");
        Singletone<MoneyController>.Instance.AddMoney(tpl.LotteryRewardQuantity, ST_MoneyRewardType.Lottery);
    }

    private void CreateHelmetsReward(LotteryTemplate tpl)
    {
        RewardImage.overrideSprite = HelmetSprite;
        RewardName.text = "+" + tpl.LotteryRewardQuantity + " " + LocalizationController.Instance.GetLocalizedString("helmets");
        Singletone<InventoryController>.Instance.AddItemQuantity(ST_Item.Helmet, tpl.LotteryRewardQuantity);
    }

    private void CreateCustomizationReward(LotteryTemplate tpl)
    {
        string customizationReward = string.Empty;
        // Picks the first customization in config order that is still locked, skipping the three
        // named helmets; if every candidate is unlocked, 500 coins are given instead.
        foreach(var item in SA_Singleton<CustomizationConfig>.Instance.Customizations)
        {
            if(!Singletone<UnlockController>.Instance.IsCustomizationItemUnlocked(item.Key) && item.Key != "DefaultHelmet" && item.Key != "PumpkinHelmet" && item.Key != "SantaClausHat")
            {
                customizationReward = item.Key;
                break;
            }
        }

        if(customizationReward.Equals(string.Empty))
        {
            // create money as a reward
            CreateCoinsReward(new LotteryTemplate(LotteryRewardType.Coins, 500));
        }
        else
        {
            RewardImage.overrideSprite = ResourcesManager.LoadAtlasSprite("Customization",customizationReward);
            RewardName.text = LocalizationController.Instance.GetLocalizedString("spin_customization");
            Singletone<UnlockController>.Instance.UnlockCustomizationtem(customizationReward);
        }
    }

    private void CreateBikeReward(LotteryTemplate tpl)
    {
        string bikeToUnlock = string.Empty;
        // Picks the first locked bike in BikesList order other than "burrito"; if none is left,
        // 1000 coins are given instead.
        foreach(BikeTemplate item in NonMonoSingleton<BikesConfig>.Instance.BikesList)
        {
            if(!item.IsUnlocked && item.Id != "burrito")
            {
                bikeToUnlock = item.Id;
                break;
            }
        }

        if(bikeToUnlock.Equals(string.Empty))
        {
            // give money instead of bike
            CreateCoinsReward(new LotteryTemplate(LotteryRewardType.Coins, 1000));
        }
        else
        {
            RewardImage.overrideSprite = BikeSprite;
            BikeTemplate selectedBike = NonMonoSingleton<BikesConfig>.Instance.GetBikeTemplate(bikeToUnlock);
            RewardName.text = selectedBike.Name;
            Singletone<UnlockController>.Instance.ProcessUnlockBike(selectedBike);
        }
    }

    private void GiveReward()
    {
        LotteryTemplate sectorTpl = NonMonoSingleton<LotteryConfig>.Instance.GetLotteryTpl(GetSectorIndex());
        Dictionary<string, object> param = new Dictionary<string, object>{{"Reward", sectorTpl.LotteryReward.ToString()}};
        ST_AnalyticManager.SendEvent(EventName.Lottery, param);
        switch(sectorTpl.LotteryReward)
        {
            case LotteryRewardType.Coins:
            {
                CreateCoinsReward(sectorTpl);
            }break;
            case LotteryRewardType.Helmets:
            {
                CreateHelmetsReward(sectorTpl);
            }break;
            case LotteryRewardType.Customization:
            {
                CreateCustomizationReward(sectorTpl);
            }break;
            case LotteryRewardType.Bike:
            {
                CreateBikeReward(sectorTpl);
            }break;
        }
        // The server message carries the sector template's type and quantity, whichever branch
        // above paid out.
        WS_LotteryReward ws = new WS_LotteryReward(sectorTpl.LotteryReward, sectorTpl.LotteryRewardQuantity);
        ws.Send();

        // Shown after the reward sprite and text are set; RewardClickHandler or HideLottery hides
        // it again.
        RewardPanel.SetActive(true);
    }

    public void RewardClickHandler()
    {
        RewardPanel.SetActive(false);
    }

    public void WatchAdClick()
    {
        Adunion4Unity.Instance.ShowVideoAd("22");
        // WatchAdWithDelay runs through this callback and grants the extra spin.
        AdVedioCallBack.Instance.SetCallback(WatchAdWithDelay);
    }

    private void WatchAdWithDelay()
    {
        RestoreEffortsByAd();
    }

    private float ClampAngle(float angle)
    {
        // Wraps once into -180..180; for example, 350 becomes -10 and -200 becomes 160. Only
        // inputs within ±540 end up in range.
        if(angle < -180) angle += 360;
        if(angle > 180) angle -= 360;
        return angle;   
    }

    private void SetTimerText(TimeSpan time)
    {
        // Days are not shown, so only the hours remainder of a longer span appears; fields are two
        // digits, as in 05:03:09.
        string answer = string.Format("{0:00}:{1:00}:{2:00}", time.Hours, time.Minutes, time.Seconds);
        SpinWheelLabelText.text = LocalizationController.Instance.GetLocalizedString("spin_nextll_be") + ": " + answer;
    }
}
