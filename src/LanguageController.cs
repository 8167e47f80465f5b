/*
 * Steps through LangCode values with left and right buttons, loading the chosen language's strings
 * and showing its localized name. Each step starts from PlayerData.SavedLangCode rather than from
 * a value kept in this component.
 */
using UnityEngine;
using UnityEngine.UI;

public class LanguageController : MonoBehaviour
{
    public Text Text;



    void Start()
    {
        SA_Singleton<LocalizationController>.instance.FillLocalizationDict(Singletone<PlayerData>.Instance.SavedLangCode);
        // The language name is looked up using the enum member's name as the key.
        Text.text = SA_Singleton<LocalizationController>.instance.GetLocalizedString(Singletone<PlayerData>.Instance.SavedLangCode.ToString());
    }

    public void ButtonLeftClick()
    {
        LangCode Result = Singletone<PlayerData>.Instance.SavedLangCode;
        int Index = (int) Result;
        Index--;

        // Stops at the first value: from value 0, Index becomes -1 and nothing changes.
        if (Index > -1)
        {
            LangCode lc = (LangCode)Index;
            SA_Singleton<LocalizationController>.instance.FillLocalizationDict(lc);
            Text.text = SA_Singleton<LocalizationController>.instance.GetLocalizedString(lc.ToString());
            // The label's font is replaced by whatever GetFont returns for the current font's
            // name.
            Text.font = SA_Singleton<LocalizationController>.instance.GetFont(Text.font.name);
        }
    }

    public void ButtonRightClick()
    {
        LangCode Result = Singletone<PlayerData>.Instance.SavedLangCode;
        int Index = (int)Result;
        Index++;

        // Stops past the last member: the next integer is used only if it is a defined LangCode
        // value.
        if (System.Enum.IsDefined(typeof(LangCode), (LangCode)Index))
        {
            LangCode lc = (LangCode)Index;
            SA_Singleton<LocalizationController>.instance.FillLocalizationDict(lc);
            Text.text = SA_Singleton<LocalizationController>.instance.GetLocalizedString(lc.ToString());
            Text.font = SA_Singleton<LocalizationController>.instance.GetFont(Text.font.name);
        }
    }
}
