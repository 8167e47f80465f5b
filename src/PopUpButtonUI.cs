/*
 * Configures a popup button's sprite, its text (localized from a token or set as raw text), an
 * optional extra label and a glow object. Once a token has been set, the localized text is looked
 * up again each time the button is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopUpButtonUI : MonoBehaviour
{
    Text BtnTxt;
    Image BtnImg;
    /// <summary>
    /// Stays null until SetSpriteAndText runs, and while it is null OnEnable leaves the text alone.
    /// </summary>
    string _token = null;

    public GameObject AdditiveTextObject;

    public GameObject GlowAnimation;

    void Awake()
    {
        BtnTxt = GetComponentInChildren<Text>();
        BtnImg = GetComponent<Image>();
    }

    void OnEnable()
    {
        // Because SetUnlocalizedText does not clear the token, a button that has a token gets its
        // localized text back here when re-enabled.
        if (_token != null)
        {
            LocalizationUpdated();
        }
    }

    public void SetUnlocalizedText(string unlocalizedTxt)
    {
        BtnTxt.text = unlocalizedTxt;
    }

    public void SetAdditiveText(string txt)
    {
        // A null or empty string hides the extra label instead of showing an empty one.
        if (string.IsNullOrEmpty(txt))
            AdditiveTextObject.SetActive(false);
        else
        {
            AdditiveTextObject.SetActive(true);
            AdditiveTextObject.GetComponentInChildren<Text>().text = txt;
        }
    }

    public void SetSpriteAndText(Sprite sp, string token)
    {
        BtnImg.sprite = sp;
        _token = token;
        LocalizationUpdated();
    }

    private void LocalizationUpdated()
    {
        BtnTxt.text = LocalizationController.instance.GetLocalizedString(_token);
    }

    public void SetGlowAnimationState(bool state)
    {
        GlowAnimation.SetActive(state);
    }
}
