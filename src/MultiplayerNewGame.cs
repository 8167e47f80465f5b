/*
 * Button handlers for starting a duel: a random opponent goes straight to the pot window, while
 * the friends and invite buttons open their own panels with a click sound.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class MultiplayerNewGame : MonoBehaviour
{
    public void ButtonRandomHandler()
    {
        string randomOpponentName = SA_Singleton<LocalizationController>.Instance.GetLocalizedString("guest")+" ";
        // Four random digits, each from 0 to 9, follow the localized guest label; e.g. the digits
        // 0, 4, 2, 7 give the label plus " 0427".
        for (int i = 0; i < 4; i++)
        {
            randomOpponentName += Random.Range(0, 10);
        }
        SingletonePrefab<MultiplayerUIController>.Instance.ShowPotPanel(randomOpponentName, MultiplayerMatchSource.random);
    }

    public void ButtonFriendsHandler()
    {
        SingletonePrefab<MultiplayerUIController>.Instance.ShowFriendsPanel();
        SingletonePrefab<MultiplayerUIController>.Instance.PlayClickSound();
    }

    public void ButtonInviteHandler()
    {
        SingletonePrefab<MultiplayerUIController>.Instance.ShowInvitePanel();
        SingletonePrefab<MultiplayerUIController>.Instance.PlayClickSound();
    }
}
