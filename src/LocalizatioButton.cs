/*
 * A language button that scales its image to 1.3 when active and back to 1 when not. A click loads
 * the localization dictionary for its language.
 */
using UnityEngine;
using UnityEngine.UI;

public class LocalizatioButton : MonoBehaviour
{
    public LangCode lang;
    private Image img;

	void Awake () 
    {
        img = gameObject.GetComponent<Image>();
	}

    public void ActiveButton()
    {
        img.rectTransform.localScale = new Vector3(1.3f, 1.3f, 1.3f);
    }

    public void DeactiveButton()
    {
        img.rectTransform.localScale = new Vector3(1, 1, 1);
    }

    public void OnLocalizationClick()
    {
        SA_Singleton<LocalizationController>.instance.FillLocalizationDict(lang);
    }
}
