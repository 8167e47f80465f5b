/*
 * Drives the on-screen trick label: one Text on this object shows distance or multiplier with
 * cash, and a separate name Text shows the trick name. Awake finds that Text and registers the
 * label with the trick controller, so the controller can call the setters and show or hide
 * methods. Showing and hiding run one Animation clip forward or in reverse. The OnScreen flag
 * keeps repeated show or hide calls from restarting the clip.
 */
using UnityEngine;
using UnityEngine.UI;

public class TrickLabel : MonoBehaviour 
{    
    Text TimerLabel;
    public Text NameLabel;
    public Text ScoreLabel;
    bool TimerTurnedOn = false;
    float startTime;
    float currTime;
    bool OnScreen = false;

    void Awake()
    {
        if (TimerLabel == null)
        {
            // The label's own Text is only looked up when TimerLabel is still null.
            TimerLabel = GetComponent<Text>();
            TimerLabel.font = SA_Singleton<LocalizationController>.instance.GetFont(TimerLabel);
        }
        
        SAC_Singleton<TrickController>.instance.InitLabel(this);
    }

    void Start()
    {
        // Font sizes scale with screen width: at 1200 pixels the timer text gets 40 and the name
        // text gets 60.
        TimerLabel.fontSize = Mathf.FloorToInt(Screen.width / 30f);
        NameLabel.fontSize = Mathf.FloorToInt(Screen.width / 20f);

    }

    
    public void SetNameByID(string ID)
    {
        NameLabel.text = SA_Singleton<LocalizationController>.instance.GetLocalizedString(ID);
        NameLabel.font = SA_Singleton<LocalizationController>.instance.GetFont(NameLabel);
    }
    public void SetNameByName(string name)
    {
        NameLabel.text = name;
        NameLabel.font = SA_Singleton<LocalizationController>.instance.GetFont(NameLabel);
    }

    public void SetDistanceFormated(float distance, int currentCash)
    {
        string localized = SA_Singleton<LocalizationController>.instance.GetLocalizedString("distance");
        // {0:F2} always prints two decimals and {1:d1} prints the cash as a whole number, so
        // distance 12.5 with cash 30 shows " :12.50 +$30" after the localized word.
        TimerLabel.text = string.Format(localized + " :{0:F2} +${1:d1}", distance, currentCash);
    }
    public void SetEmpty()
    {
        TimerLabel.text = string.Empty;
    }
    public void SetFlipkCount(int count, int currentCash)
    {
        string localized = SA_Singleton<LocalizationController>.instance.GetLocalizedString("multiplier");
        TimerLabel.text = string.Format(localized + " :x{0:d1} +${1:d1}", count, currentCash);
    }
    public void ShowTimer()
    {
                if (OnScreen == true)
                    return;
        OnScreen = true;

        PlayAnimationForward();
    }

    public void ShowTimerAndHideInTime(int time)
    {
        if (OnScreen == true)
            return;
        OnScreen = true;  
        PlayAnimationForward();
        Invoke("HideTimer", time);
    }
    /// <summary>
    /// Unlike ShowTimer, this ignores OnScreen and always restarts the clip from its beginning.
    /// </summary>
    public void RelaunchTimer()
    {
        PlayAnimationForward();
    }

    public void HideTimerInTime(float time)
    {
        if (OnScreen == false)
            return;
        // OnScreen turns false at once, while the reverse play waits for the delay.
        OnScreen = false;
        Invoke("PlayAnimationBackward", time);

    }

    public void HideTimer()
    {
                if (OnScreen == false)
                    return;
        OnScreen = false;
        PlayAnimationBackward();
        
    }

    void PlayAnimationForward()
    {
        // The clip state is looked up by the Animation component's name, which is the GameObject's
        // name, so the clip must carry that name.
        // A reverse play still waiting from HideTimerInTime would hide the label again.
        CancelInvoke("PlayAnimationBackward");
        gameObject.animation[gameObject.animation.name].normalizedTime = 0;
        gameObject.animation[gameObject.animation.name].speed = 1;
        gameObject.animation.Play(gameObject.animation.name);
    }

    void PlayAnimationBackward()
    {
        // Starting at the end with speed -1 plays the clip in reverse back to its first frame.
        gameObject.animation[gameObject.animation.name].normalizedTime = 1;
        gameObject.animation[gameObject.animation.name].speed = -1;
        gameObject.animation.Play();
    }
}
