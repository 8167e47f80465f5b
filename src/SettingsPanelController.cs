/*
 * Runs a settings panel as a singleton. Show and Hide switch the background frame and version
 * label, fire static notification actions, then play an animation named after this object plus
 * "Show" or "Hide". Credits open and close by playing the Credits object's animation forward or
 * backward, and each time the scroll content is moved back to the Y recorded in Awake.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class SettingsPanelController : Singletone<SettingsPanelController>
{
    public GameObject BackgroundFrame;

    public GameObject CreditsButton;
    public GameObject Credits;
    public GameObject Version;
    public ScrollRect CreditsScroll;
    /// <summary>
    /// Starting Y of the credits scroll content, used to rewind the credits on every show and hide.
    /// </summary>
    public float ScrollStartY;

    /// <summary>
    /// Each action starts as an empty delegate, so the panel can invoke it even if nothing has
    /// subscribed.
    /// </summary>
    public static Action SettingsOnScreen = () => { };
    public static Action SettingsOutOFScreen = () => { };

    public static Action CreditsOnScreen = () => { };
    public static Action CreditsOutOFScreen = () => { };
    
    private void Awake()
    {
        // Captured in Awake, before any scrolling, so this is the content's original position.
        ScrollStartY = CreditsScroll.content.transform.localPosition.y;
    }

    void Start ()
    {
        BackgroundFrame.SetActive(false);
    }

    public void Show()
    {
        BackgroundFrame.SetActive(true);
        CreditsButton.SetActive(false);
        Version.SetActive(true);

        SettingsOnScreen();
        AnimationManager.Instance.PlayAnimationForwardAnyway(this.gameObject, this.name + "Show");
    }

    public void Hide()
    {
        BackgroundFrame.SetActive(false);
        CreditsButton.SetActive(false);
        Version.SetActive(false);

        SettingsOutOFScreen();
        AnimationManager.Instance.PlayAnimationForwardAnyway(this.gameObject, this.name + "Hide");
    }

    public void HideCredits()
    {
        // Only Y is reset; X keeps its current value.
        CreditsScroll.content.transform.localPosition = new Vector2(CreditsScroll.content.transform.localPosition.x, ScrollStartY);
        CreditsOutOFScreen();
        AnimationManager.Instance.PlayAnimationBackwardAnyway(this.Credits);
    }

    public void ShowCredits()
    {
        CreditsOnScreen();
        CreditsScroll.content.transform.localPosition = new Vector2(CreditsScroll.content.transform.localPosition.x, ScrollStartY);
        AnimationManager.Instance.PlayAnimationForwardAnyway(this.Credits);
    }
}
