/*
 * Shows an on/off label for the PlayerData RePlayState flag and lets a button toggle it; the label
 * is rebuilt from localized strings whenever LocalizationController raises LocalizationUpdated.
 */
using UnityEngine;
using UnityEngine.UI;

public class EveryplaySettingsController : MonoBehaviour
{
    public GameObject Title;
    public Text Text;

    void Start()
    {
        // In the Windows editor the flag is forced off before the first label is drawn.
        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            Singletone<PlayerData>.Instance.RePlayState = false;
        }

        LocalizationUpdated();
        // Removed again in OnDestroy, so the static event does not keep updating a destroyed
        // label.
        LocalizationController.LocalizationUpdated += LocalizationUpdated;
    }

    private void LocalizationUpdated()
    {
        if (Singletone<PlayerData>.Instance.RePlayState)
            Text.text = SA_Singleton<LocalizationController>.instance.GetLocalizedString("on");
        else Text.text = SA_Singleton<LocalizationController>.instance.GetLocalizedString("off");
    }

    public void ChangeState()
    {
        Singletone<PlayerData>.Instance.RePlayState = !Singletone<PlayerData>.Instance.RePlayState;
        LocalizationUpdated();
    }

    void OnDestroy()
    {
        LocalizationController.LocalizationUpdated -= LocalizationUpdated;
    }
}
