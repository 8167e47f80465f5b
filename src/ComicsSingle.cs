/*
 * Plays one comic page each time it is enabled. OnEnable restarts the timer, hides the tap prompt
 * and plays every image's animation forward. Update shows the tap prompt after two seconds of
 * unscaled time. Its TapToOnScreen flag gates hiding in ComicsUIController.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class ComicsSingle : MonoBehaviour
{
    public string TapToTextToken = "continue";
    public Comics ComicsName;
    public GameObject TapLabelObject; 
    public List<GameObject> ImageList = new List<GameObject>();
    public Text TapToText;
    public Text InfoText;
    public string InfoToken;
    float StartComicsTime;
    public bool TapToOnScreen;

    void Awake()
    {
        TapToText.text = LocalizationController.Instance.GetLocalizedString(TapToTextToken);
        InfoText.text = LocalizationController.Instance.GetLocalizedString(InfoToken);
    }

    void OnEnable()
    {
        // Unscaled time keeps the two-second wait running even if the game's time scale is zero.
        StartComicsTime = Time.unscaledTime;
        TapToOnScreen = false;
        TapLabelObject.SetActive(false);
        foreach (var image in ImageList)
        {
            AnimationManager.Instance.PlayAnimationForwardAnyway(image);
        }
    }

    void ShowTapToText()
    {
        TapToOnScreen = true;
        TapLabelObject.SetActive(true);
    }

    void Update()
    {
        // Once the prompt is shown, Update stops checking until the next OnEnable resets the flag.
        if (TapToOnScreen)
        {
            return;
        }
        if (Time.unscaledTime - StartComicsTime > 2)
        {
            ShowTapToText();
        }

    }
}
