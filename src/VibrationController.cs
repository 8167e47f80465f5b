/*
 * Same on/off pattern as the shadow setting, for the PlayerData TouchSense flag: a localized label
 * refreshed on LocalizationUpdated and a button that flips the flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class VibrationController : MonoBehaviour
{
    public Text Text;

    void Start()
    {
        LocalizationUpdated();
        LocalizationController.LocalizationUpdated += LocalizationUpdated;
    }

    private void LocalizationUpdated()
    {
        if (Singletone<PlayerData>.Instance.TouchSense)
            Text.text = SA_Singleton<LocalizationController>.instance.GetLocalizedString("on");
        else Text.text = SA_Singleton<LocalizationController>.instance.GetLocalizedString("off");
    }

    /// <summary>
    /// The label is set directly to the new value rather than through LocalizationUpdated.
    /// </summary>
    public void ChangeState()
    {
        if (Singletone<PlayerData>.Instance.TouchSense)
        {
            Singletone<PlayerData>.Instance.TouchSense = false;
            Text.text = SA_Singleton<LocalizationController>.instance.GetLocalizedString("off");
        }
        else
        {
            Singletone<PlayerData>.Instance.TouchSense = true;
            Text.text = SA_Singleton<LocalizationController>.instance.GetLocalizedString("on");
        }
    }

    void OnDestroy()
    {
        // Unsubscribes from the static event so it no longer calls into this destroyed component.
        LocalizationController.LocalizationUpdated -= LocalizationUpdated;
    }
}
