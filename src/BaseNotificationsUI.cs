/*
 * Drives a notification banner made of a text label and a background image, with a Gradient
 * component on the label for two-colour text. Callers register gradient pairs with AddColorToList,
 * then pick a background through SetBackgroundColor, which sets the sprite and one of the stored
 * gradient pairs together. The end of the banner animation is passed on through
 * OnNotificationAnimationEnd. AddColorToList must have been called at least twice before
 * SetBackgroundColor, because some cases read entry 1.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System;

/// <summary>
/// Top and bottom colours of one text gradient, passed as a pair to the label's Gradient component.
/// </summary>
public struct GradientColor
{
    public Color Top;
    public Color Bottom;

    public GradientColor(Color top, Color bottom)
    {
        Top = top;
        Bottom = bottom;
    }
}

public class BaseNotificationsUI : MonoBehaviour
{
    public Text NotificationText;
    public Image NotificationImage;
    public Sprite DefaultNotification;
    public Sprite GreenNotification;
    public Sprite YellowNotification;
    public Sprite RedNotification;
    public Sprite PinkNotification;
    public Sprite BlueNotification;

    private Gradient NotificationGradient;
    /// <summary>
    /// Starts with an empty handler, so the animation event can raise it even when nothing has
    /// subscribed.
    /// </summary>
    public event Action OnNotificationAnimationEnd = () => { };
    List<GradientColor> ColorList = new List<GradientColor>();

    void Awake()
    {
        // The Gradient must sit on the same object as NotificationText; SetGradientColor uses it
        // without a null check.
        NotificationGradient = NotificationText.GetComponent<Gradient>();
    }

    //Parameters for editing UI text and background
    public void AddColorToList(Color first, Color second)
    {
        // Entries are read by position: index 0 is used for Yellow and the default, and index 1
        // for every other colour.
        ColorList.Add(new GradientColor(first, second));
    }

    public void SetNotificationText(string notificationText)
    {
        NotificationText.text = notificationText;
    }

    //Calling from animation event
    public void NotificationAnimationEnd()
    {
        // An animation event calls this at the end of the clip and it raises
        // OnNotificationAnimationEnd.
        OnNotificationAnimationEnd();
    }

    public void SetGradientColor(GradientColor GC)
    {
        NotificationGradient.SetColors(GC.Top, GC.Bottom);
    }

    /// <summary>
    /// overrideSprite replaces the Image's sprite without changing it. Red, Green, Pink and Blue
    /// use the second gradient pair, while Yellow and unknown values use the first. For example,
    /// Yellow shows YellowNotification with ColorList[0].
    /// </summary>
    public void SetBackgroundColor(TricksNotificationColor notColor)
    {
        switch (notColor)
        {

            case TricksNotificationColor.Red:
                NotificationImage.overrideSprite = RedNotification;
                SetGradientColor(ColorList[1]);
                break;

            case TricksNotificationColor.Green:
                NotificationImage.overrideSprite = GreenNotification;
                SetGradientColor(ColorList[1]);
                break;

            case TricksNotificationColor.Yellow:
                NotificationImage.overrideSprite = YellowNotification;
                SetGradientColor(ColorList[0]);
                break;

            case TricksNotificationColor.Pink:
                NotificationImage.overrideSprite = PinkNotification;
                SetGradientColor(ColorList[1]);
                break;

            case TricksNotificationColor.Blue:
                NotificationImage.overrideSprite = BlueNotification;
                SetGradientColor(ColorList[1]);
                break;

            default:
                NotificationImage.overrideSprite = DefaultNotification;
                SetGradientColor(ColorList[0]);
                break;
        }
    }
}
