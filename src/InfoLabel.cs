/*
 * Shows a short message on a Text label in white, localized and set in the current language's
 * font, and replays the label's animation from the start.
 */
using UnityEngine;
using UnityEngine.UI;

public class InfoLabel: MonoBehaviour
{
    /// <summary>
    /// Assigned in Start, so ShowLabelWhite needs Start to have run first.
    /// </summary>
    private Text Label;

	void Start ()
    {
        Label = GetComponent<Text>();
	}

    public void ShowLabelWhite(string txt)
    {
        Label.color = Color.white;
        Label.font = SA_Singleton<LocalizationController>.instance.GetFont(Label);
        Label.text = SA_Singleton<LocalizationController>.instance.GetLocalizedString(txt);
        PlayAnimationForward(gameObject);
    }

    void PlayAnimationForward(GameObject obj)
    {
        // Component.name is the GameObject's name, so the clip state must be named like the
        // object. Speed 1 from time 0 plays it forward from the beginning.
        obj.animation[obj.animation.name].normalizedTime = 0;
        obj.animation[obj.animation.name].speed = 1.0f;
        obj.animation.Play();
    }

    void PlayAnimationBackward(GameObject obj)
    {
        obj.animation[obj.animation.name].normalizedTime = 1;
        obj.animation[obj.animation.name].speed = -1.0f;
        obj.animation.Play();
    }
}
