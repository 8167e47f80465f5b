using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Lava pool trigger that slows and in the end kills the current bike. Each object that enters is
/// tracked in TrigeredObjects and, unless it is a bike part, gets a cloned particle emitter. The
/// lava surface starts sinking, and a speed cap is taken from the bike's current speed. Each
/// physics step the cap shrinks by 3% of the bike's speed, with a floor of minVelocity, and after
/// four seconds in the lava Die is called. DeactivateTriger fades the emitters and lifts the cap;
/// it runs when the last object leaves, when the bike moves beyond checkDist, on death and on
/// restart.
/// </summary>
public class LavaTriger : MonoBehaviour
{
    public List<GameObject> emitors = new List<GameObject>();
    public List<GameObject> wheels = new List<GameObject>();

    public List<GameObject> TrigeredObjects = new List<GameObject>();


    public float checkDist;
    public LavaCollider lava;
    public ParticleEmmisionKiller particles;

    private float SpeedLimit;
    private bool IsSlowDownMode;
    private float minVelocity = 0.5f;
    private float LavaTime;

    void Start()
    {
        Singletone<GamePlayController>.Instance.OnRestartAction += OnRestartAction;
    }

    void OnTriggerEnter(Collider other)
    {
        // Colliders whose parent has a TrackTube are ignored completely.
        if (other.transform.parent != null && other.transform.parent.GetComponent<TrackTube>() != null) return;
        
        // Each GameObject gets at most one emitter, because RegisterEmitor also adds it to wheels;
        // objects with a BikeColliderPart never get one.
        if (!(wheels.Contains(other.collider.gameObject)) && other.GetComponent<BikeColliderPart>() == null)
            RegisterEmitor(other.collider.gameObject);

        if (!TrigeredObjects.Contains(other.collider.gameObject))
            TrigeredObjects.Add(other.collider.gameObject);

        CancelInvoke("DeactivateTriger");

        lava.ActivateDrow();

        // The cap is taken only once per slowdown, from the bike's speed at first entry; later
        // entries leave it as it is.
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
        if (TrigeredObjects.Count == 0)
            DeactivateTriger();
    }

    void FixedUpdate()
    {
        if (IsSlowDownMode)
        {
            LavaTime += Time.deltaTime;
            // Example: at speed 10 with a cap of 10, one step lowers the cap to 9.7; the faster
            // the bike, the faster the cap falls.
            float speedDelta = Singletone<GamePlayController>.Instance.Bike.speed * 0.03f;
            SpeedLimit -= speedDelta;
            Singletone<GamePlayController>.Instance.Bike.maxSpeed = SpeedLimit;
            
            // The floor is applied only to maxSpeed; SpeedLimit keeps falling below 0.5, so the
            // bike stays capped at 0.5 until a reset.
            if (Singletone<GamePlayController>.Instance.Bike.maxSpeed < minVelocity)
            {
                Singletone<GamePlayController>.Instance.Bike.maxSpeed = minVelocity;
            }

            // LavaTime adds up the physics step time, so this is four seconds of game time spent
            // slowing down.
            if (LavaTime > 4)
            {
                Singletone<GamePlayController>.Instance.Die();
                
                // If Die leaves the player alive, the timer restarts and another four seconds must
                // pass; on death the trigger turns itself off for 5 seconds and resets.
                if (Singletone<GamePlayController>.Instance.IsDead)
                {
                    enabled = false;
                    Invoke("EnableLava", 5);
                    DeactivateTriger();
                }
                else
                {
                    LavaTime = 0;
                }
                
            }

            float dist = Vector3.Distance(transform.position, Singletone<GamePlayController>.Instance.Bike.transform.position);
            // Ends the slowdown once the bike is more than checkDist from this trigger, even while
            // objects are still listed inside.
            if (dist > checkDist)
            {
                DeactivateTriger();
            }
        }
    }


    void RegisterEmitor(GameObject w)
    {
        // Clones the particles template and parents it at the touched object's origin, so the
        // emitter moves with that object.
        GameObject em = Instantiate(particles.gameObject) as GameObject;
        em.SetActive(true);
        em.transform.parent = w.transform;
        em.transform.localPosition = Vector3.zero;
        em.SetActive(true);
        wheels.Add(w);
        emitors.Add(em);
    }

    void EnableLava()
    {
        enabled = true;
    }

    void DeactivateTriger()
    {
        // Emitters are not destroyed here; ActivateEmission makes each ParticleEmmisionKiller fade
        // its rate and then destroy itself.
        foreach (GameObject em in emitors)
        {
            if (em != null)
            {
                ParticleEmmisionKiller killer = em.GetComponent<ParticleEmmisionKiller>();
                if (killer != null)
                {
                    killer.ActivateEmission();
                }
            }
        }

        // The lists are cleared, so objects that enter again get fresh emitters.
        TrigeredObjects.Clear();
        emitors.Clear();
        wheels.Clear();
        LavaTime = 0;
        IsSlowDownMode = false;
        Singletone<GamePlayController>.Instance.Bike.RestoreMaxSpeedLimit();
        lava.DeactivateDrow();

    }

    void OnRestartAction()
    {
        DeactivateTriger();
    }

}
