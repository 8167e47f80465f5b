/*
 * Chase camera that stays disabled until the game controller spawns a bike. After that, each
 * physics step it eases toward the bike's position plus positionOffset, pulled further back as
 * speed rises, and aims at target. Finishing a level turns it off again.
 */
using UnityEngine;

public class GamePlayCamera : MonoBehaviour
{   
    public Transform target;
    public Vector3 positionOffset;
    BikeControl _bike;
    private Vector3 vel = Vector3.one * 0.2f ;
    private Transform FollowTarget;

    void Awake()
    {
        Singletone<GamePlayController>.Instance.OnSpawnBike += HandleOnSpawnBike;
        Singletone<GamePlayController>.Instance.OnLevelFinishedAction += HandleOnLevelFinishedAction;   
        // Starts disabled so FixedUpdate does not run before a bike exists.
        enabled = false ;
    }

    void HandleOnLevelFinishedAction()
    {
        enabled = false;    
    }

    void HandleOnSpawnBike()
    {
        _bike = Singletone<GamePlayController>.Instance.CurrentPlayer.bike;
        FollowTarget = _bike.transform;
        enabled = true;
    }
   
    public void FixedUpdate()
    {
        if (_bike == null) return;

        // Pull-back is 0.08 per unit of speed and never negative: at speed 50 the point sits 4
        // units back, and reversing gives 0.
        Vector3 followPos = FollowTarget.position + Vector3.back * Mathf.Max(0f, _bike.speed * 0.08f);

        followPos += positionOffset;
        // vel keeps SmoothDamp's running velocity between steps; with a 0.2 second smoothing time
        // the camera trails the point slightly.
        transform.position = Vector3.SmoothDamp(transform.position, followPos, ref vel, 0.2f);
        transform.LookAt(target.position);
    }
}
