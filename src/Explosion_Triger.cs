using UnityEngine;

/// <summary>
/// Trigger volume that sets off the Explosion found among its children. Unless the player is
/// already dead, it also plays the explosion sound, shows a random slow-motion notification and
/// slows time to SlowMotionValue for SlowMotionTime seconds.
/// </summary>
public class Explosion_Triger : MonoBehaviour
{
    private Explosion expl;
    public bool UseSlowMotion;
    public float SlowMotionValue = 0.5f;
    public float SlowMotionTime = 2f;

    void Awake()
    {
        // With UseSlowMotion off, both this component and the collider on this GameObject are
        // destroyed, so the explosion can then go off only through its own collision or a chain.
        if (!UseSlowMotion)
        {
            Destroy(this);
            Destroy(collider);
        }
        expl = GetComponentInChildren<Explosion>();
    }

    void OnTriggerEnter(Collider other)
    {
        if (expl.IsExploded)
            return;

        expl.Detonate();
        if (!Singletone<GamePlayController>.Instance.IsDead && UseSlowMotion)
        {
            ESoundManager.PlaySound(GameConfig.EXPLOSION_SOUND);
            // Random.Range with integers leaves out the upper bound, so the suffix is 1 to 4.
            string notify = "slowmotion_notification" + Random.Range(1, 5).ToString();
            SingletonePrefab<TricksNotificationController>.Instance.ShowInfoNotification(notify, TricksNotificationColor.Default);
            TimeManager.SetTimeScale(SlowMotionValue, true);
            Invoke("StopSlowMotion", SlowMotionTime);
        }
    }

    void StopSlowMotion()
    {
        TimeManager.SetTimeScale(1f, true);
    }

}
