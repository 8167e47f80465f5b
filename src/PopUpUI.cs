/*
 * Holds references to the popup window's camera, two content layouts, button layouts, button
 * sprites and corner icons for PopUpController to fill. It forwards button presses through the
 * static OnClick event and shows a short timed note.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class PopUpUI : MonoBehaviour
{
    public Camera PopUpCamera;
    public GameObject Content1;
    public Text Content1Title;
    public Text Content1Text;
    public Image Content1Img;

    public Image Content2Img;
    public GameObject Content2;
    public Text Content2Title;
    public Text Content2Text;

    public GameObject Button1;
    public GameObject Button2;
    public GameObject Button2Facebook;
    public GameObject Button3;

    public Sprite ButtonGreenSprite;
    public Sprite ButtonBlueSprite;
    public Sprite ButtonDarkBlueSprite;
    public Sprite ButtonPinkSprite;
    public Sprite ButtonOrangeSprite;
    public Sprite ButtonGreySprite;
    public Sprite ButtonGoldSprite;

    public Image CornerImage;
    public Sprite Star;
    public Sprite Person;
    public Sprite Info;
    public Sprite Question;
    public Sprite Warning;


    /// <summary>
    /// Widgets for each layout, in button order; PopUpController picks one list by button count and
    /// indexes it by button position.
    /// </summary>
    public List<PopUpButtonUI> Buttons1List = new List<PopUpButtonUI>();
    public List<PopUpButtonUI> Buttons2List = new List<PopUpButtonUI>();
    public List<PopUpButtonUI> Buttons2FacebookList = new List<PopUpButtonUI>();
    public List<PopUpButtonUI> Buttons3List = new List<PopUpButtonUI>();

    /// <summary>
    /// Starts with an empty handler so Invoke works with no subscribers. Because it is static,
    /// subscribers receive it whichever instance raised it.
    /// </summary>
    public static event System.Action<int> OnClick = delegate { };

    //small popup note
    public GameObject PopUpNote;
    /// <summary>
    /// True from ShowNote until HideNote runs.
    /// </summary>
    bool NoteOnScree = false;

    /// <summary>
    /// The index is passed unchanged to subscribers; PopUpController hands it to the popup's
    /// OnClose.
    /// </summary>
    public void OnButtonClick(int index)
    {
        OnClick.Invoke(index);
    }

    public void ShowNote( string text )
    {
        // A note requested while another is on screen is dropped, not queued.
        if (NoteOnScree == true) return;

        PopUpNote.GetComponentInChildren< Text >().text = text;
        AnimationManager.Instance.PlayAnimationForward(PopUpNote);

        NoteOnScree = true;
        // Invoked by method name, so renaming HideNote would silently stop the note from hiding
        // after 3 seconds.
        Invoke("HideNote", 3);
    }

    private void HideNote()
    {
        NoteOnScree = false;
        AnimationManager.Instance.PlayAnimationBackward(PopUpNote);
    }

    /// <summary>
    /// Unknown or null names fall back to the star icon.
    /// </summary>
    public void SetCornerImage(string name)
    {
        switch (name)
        {
            case "star":
                CornerImage.sprite = Star;
                break;
            case "person":
                CornerImage.sprite = Person;
                break;
            case "info":
                CornerImage.sprite = Info;
                break;
            case "question":
                CornerImage.sprite = Question;
                break;
            case "warning":
                CornerImage.sprite = Warning;
                break;
            default:
                CornerImage.sprite = Star;
                break;
        }
        
    }
}
