/*
 * Shows at most one tutorial pointer at a time: each Show method hides all three pointers, then
 * turns on the requested one only while the game service is connected, so no pointer shows when
 * offline.
 */
using UnityEngine;

public class MultiplayerTutorialUI : Singletone<MultiplayerTutorialUI>
{

    public      GameObject            MultikPointer;

    public      GameObject            DuelPointer;

    public      GameObject            PotPointer;

    public void HideAll()
    {
        MultikPointer.SetActive(false);
        DuelPointer.SetActive(false);
        PotPointer.SetActive(false);
    }

    public void ShowPotPlayPointer()
    {
        ActivateShadow(PotPointer);
    }

    public void ShowDuelPointer()
    {
        ActivateShadow(DuelPointer);
    }

    public void ShowMultikPointer()
    {
        ActivateShadow(MultikPointer);
    }

    private void ActivateShadow(GameObject pointer)
    {
        HideAll();
        if(SA_Singleton<UM_GameServiceManager>.Instance.IsConnected)
        {
            pointer.SetActive(true);
        }
    }
}
