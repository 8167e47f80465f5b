/*
 * Shows and toggles the PlayerData GameShadowsState flag as a localized on/off label. The label is
 * refreshed whenever LocalizationController raises LocalizationUpdated, and the handler is
 * unsubscribed in OnDestroy.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShadowController : MonoBehaviour
{
    public Text Text;

    void Start()
    {
        LocalizationUpdated();
        LocalizationController.LocalizationUpdated += LocalizationUpdated;
    }

    private void LocalizationUpdated()
    {
        if(Singletone<PlayerData>.Instance.GameShadowsState)
            Text.text = SA_Singleton<LocalizationController>.instance.GetLocalizedString("on");
        else Text.text = SA_Singleton<LocalizationController>.instance.GetLocalizedString("off");
    }

    /// <summary>
    /// Writes the flag and the label together, so the label shows the new value without waiting for
    /// LocalizationUpdated.
    /// </summary>
    public void ChangeState()
    {
        if (Singletone<PlayerData>.Instance.GameShadowsState)
        {
            Singletone<PlayerData>.Instance.GameShadowsState = false;
            Text.text = SA_Singleton<LocalizationController>.instance.GetLocalizedString("off");
        }
        else
        {
            Singletone<PlayerData>.Instance.GameShadowsState = true;
            Text.text = SA_Singleton<LocalizationController>.instance.GetLocalizedString("on");
        }
    }

    void OnDestroy()
    {
        // Without this, the static event would keep calling into a destroyed component.
        LocalizationController.LocalizationUpdated -= LocalizationUpdated;
    }
}
