/*
 * Controls the garage bottom panel and its back button. It subscribes to garage state changes and
 * to the credits screen events in Awake and unsubscribes in OnDestroy. The panel is hidden while
 * credits are shown and shown again afterward. A garage state change toggles the back button
 * according to the current screen.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonBackMenuController : MonoBehaviour
{
    public GameObject LeftButton;

    private void Awake()
    {
        Singletone<PlayerData>.Instance.GarageStateChanged += UpdateBottomPanel;
        SettingsPanelController.CreditsOnScreen += HidePanel;
        SettingsPanelController.CreditsOutOFScreen += ShowPanel;
    }

    private void OnDestroy()
    {
        // Unsubscribes from PlayerData only while its singleton still reports an instance during
        // teardown.
        if (Singletone<PlayerData>.HasInstance)
        {
            Singletone<PlayerData>.Instance.GarageStateChanged -= UpdateBottomPanel;
        }
        SettingsPanelController.CreditsOnScreen -= HidePanel;
        SettingsPanelController.CreditsOutOFScreen -= ShowPanel;
    }


    public void ShowPanel()
    {
        gameObject.SetActive(true);
    }

    private void HidePanel()
    {
        gameObject.SetActive(false);
    }

    public void ShowBackButton()
    {
        LeftButton.SetActive(true);
    }


    public void HideBackButton()
    {
        LeftButton.SetActive(false);
    }

    public void UpdateBottomPanel()
    {
        // The sofa screen re-shows the panel and hides the back button. The choose-bike screen
        // shows the back button without touching panel visibility. The upgrades screen and any
        // other state leave everything as it is.
        switch (Singletone<PlayerData>.Instance.GarageState)
        {
            case GarageStates.SofaScreen:
                ShowPanel();
                SofaPanelButtons();
                break;
            case GarageStates.ChooseBikeScreen:
                ChooseBikePanelButtons();
                break;
            case GarageStates.BikeUpgradesScreen:

                break;
        }
    }


    private void ChooseBikePanelButtons()
    {
        LeftButton.SetActive(true);
    }


    private void SofaPanelButtons()
    {
        LeftButton.SetActive(false);
    }

}
