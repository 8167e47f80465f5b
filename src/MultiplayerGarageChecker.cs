/*
 * Shows the lock panel while multiplayer is still locked. Awake first tries to start the tutorial,
 * so a player who has just qualified is not shown the lock.
 */
using UnityEngine;

public class MultiplayerGarageChecker : MonoBehaviour
{
    public          GameObject          LockPanel;


    void Awake()
    {
        MultiplayerTutorialController.TryStartMultiplayerTutorial();
    }

    // Use this for initialization
    void Start()
    {
        if (MultiplayerTutorialController.IsLocked())
            LockPanel.SetActive(true);
    }   
}
