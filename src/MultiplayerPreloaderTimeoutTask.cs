/*
 * One-shot timer object: Create spawns it, and Awake keeps it across scene loads and schedules
 * Timeout after 10 seconds. Cancel stops the pending call and destroys the object.
 */
using UnityEngine;

public class MultiplayerPreloaderTimeoutTask : MonoBehaviour 
{
    public static MultiplayerPreloaderTimeoutTask Create()
    {
        var go = new GameObject("MultiplayerPreloaderTimeoutTask");
        return go.AddComponent<MultiplayerPreloaderTimeoutTask>();
    }


    void Awake()
    {
        DontDestroyOnLoad(this.gameObject);
        // Invoke finds the method by name, so renaming Timeout stops the timeout from firing.
        this.Invoke("Timeout", 10.0f);
    }

    public void Cancel()
    {
        Remove();
    }

    void Timeout()
    {
        MultiplayerGameController.PrelaoderTimeOut();
    }

    void Remove()
    {
        CancelInvoke("Timeout");
        DestroyImmediate(this.gameObject);
    }
    
}
