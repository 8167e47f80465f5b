/*
 * Covers the daily challenge garage button with a lock panel while the player has no stars. A
 * press on the locked button opens the "daily closed" popup 0.3 seconds later.
 */
using UnityEngine;

public class DailyGarageChecker : MonoBehaviour
{
    public GameObject LockPanel;

    private bool ButtonLocked;

    void Start()
    {
        if (Singletone<PlayerData>.Instance.StarsCount < 1)
            LockPanel.SetActive(true);
    }

    public void ButtonLockHandler()
    {
        // Presses made before the delayed popup appears are ignored. ShowPopup clears the flag.
        if (ButtonLocked)
            return;
        ButtonLocked = true;
        Invoke("ShowPopup", 0.3f);
    }

    void ShowPopup()
    {
        ButtonLocked = false;
        Singletone<PopUpController>.Instance.ShowPopUp(PopUp.daily_closed, null);
    }
}
