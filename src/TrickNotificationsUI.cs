using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A notification banner with a second Text for trick parameters, set apart from the main message.
/// </summary>
public class TrickNotificationsUI : BaseNotificationsUI
{
    public Text TrickParametersText;

    public void SetTrickParamsText(string paramsText)
    {
        TrickParametersText.text = paramsText;
    }
}
