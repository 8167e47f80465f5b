using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Sand trigger that slows the current bike while anything stays inside. On entry the platform
/// starts sinking and a speed cap is taken from the bike's speed. Each physics step the cap shrinks
/// by 3% of the current speed, and maxSpeed is never set below 1. The slowdown ends when the last
/// tracked object leaves, when the bike is farther than checkDist, or on restart; this restores the
/// bike's speed limit and stops the sinking.
/// </summary>
public class SandTriger : MonoBehaviour
{
    public List<GameObject> TrigeredObjects = new List<GameObject>();
    public SandCollider DrawPlatform;
    public float checkDist;

    private float SpeedLimit;
    private bool IsSlowDownMode;
    private float minVelocity = 1f; //ограничение по скорости

    void Start()
    {
        Singletone<GamePlayController>.Instance.OnRestartAction += OnRestartAction;
    }

    void OnTriggerEnter(Collider other)
    {
        // The list holds each GameObject only once, so an object with several entries still needs
        // only one exit.
        if (!TrigeredObjects.Contains(other.collider.gameObject))
            TrigeredObjects.Add(other.collider.gameObject);
        
        CancelInvoke("DeactivateTriger");

        DrawPlatform.ActivateDrow();

        // The cap is taken only once per slowdown; later entries do not raise it again.
        if (!IsSlowDownMode)
        {
            SpeedLimit = Singletone<GamePlayController>.Instance.Bike.speed;
            IsSlowDownMode = true;
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (TrigeredObjects.Contains(other.collider.gameObject))
            TrigeredObjects.Remove(other.collider.gameObject);
        if (TrigeredObjects.Count == 0 )
            DeactivateTriger();
    }

    void FixedUpdate()
    {
        if (IsSlowDownMode)
        {
            float speedDelta = Singletone<GamePlayController>.Instance.Bike.speed * 0.03f;
            SpeedLimit -= speedDelta;
            Singletone<GamePlayController>.Instance.Bike.maxSpeed = SpeedLimit;
            
            // Example: a SpeedLimit of 0.6 gives a maxSpeed of 1, and SpeedLimit itself goes on
            // falling.
            if (Singletone<GamePlayController>.Instance.Bike.maxSpeed < minVelocity)
            {
                Singletone<GamePlayController>.Instance.Bike.maxSpeed = minVelocity;
            }

            float dist = Vector3.Distance(transform.position, Singletone<GamePlayController>.Instance.Bike.transform.position);
            if (dist > checkDist)
            {
                DeactivateTriger();
            }
        }        
    }

    /// <summary>
    /// Unlike an exit, this does not clear TrigeredObjects, so after a distance reset, objects stay
    /// listed until they leave.
    /// </summary>
    void DeactivateTriger()
    {
        IsSlowDownMode = false;
        Singletone<GamePlayController>.Instance.Bike.RestoreMaxSpeedLimit();
        DrawPlatform.DeactivateDrow();
    }

    void OnRestartAction()
    {
        DeactivateTriger();
    }
}
