/*
 * Shows the helmet info comic and popup once, only after the player has died at least once and
 * outside network races. Time is paused until a popup button is pressed.
 */
using UnityEngine;

public class ShopPopUpEvent : MonoBehaviour
{
    public void OnShowHelmInfoPopUpClick(int i)
    {
        // Any button index resumes time at scale 1.
        TimeManager.SetTimeScale(1, false);
    }

    public void ShowHelmInfoPopUp()
    {
        if (Singletone<GamePlayController>.Instance.DieQuantity == 0
        || Singletone<PlayerData>.Instance.HelmInfoShowed
        || Singletone<GamePlayController>.Instance.IsNetworkRace)
            return;
        Singletone< PlayerData >.Instance.HelmInfoShowed = true;
        TimeManager.SetTimeScale(0,false);
        SingletonePrefab<ComicsUIController>.Instance.ShowComics(Comics.Helmet);
        Singletone<PopUpController>.Instance.ShowPopUp(PopUp.helm_info, OnShowHelmInfoPopUpClick);
    }
}
