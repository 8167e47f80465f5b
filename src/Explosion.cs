/*
 * Destructible prop that bursts once, either when something hits it hard enough or when another
 * script calls Detonate. When it bursts it can push nearby bodies, turn the player into a ragdoll
 * and kill them if the bike is in range, and set off any other Explosion it reaches. It then hides
 * its meshes, moves to the DeadProps layer and plays its child particle systems for three to four
 * seconds. The _IsExploded flag limits it to one burst until the level physics controller reports
 * a restore, which returns it to its intact state.
 */
using UnityEngine;

public class Explosion : MonoBehaviour
{
    public bool hasExplosionPower;

    public float explosionRadius;
    public float explosionForce;
    public float particleLifetime;
    public float explosionDelay;
    /// <summary>
    /// Only the x part of the relative velocity is compared, so a hit whose x speed is negative
    /// never counts, however fast it is.
    /// </summary>
    public float DestroyingVelocity;

    public VibroTypes VibroType;

    public GameObject box;
    /// <summary>
    /// Set in PlayParticles and cleared only in OnPhysicsRestoreComplete; every path that starts a
    /// burst checks it first.
    /// </summary>
    private bool _IsExploded;

    private ParticleSystem[] _destroyParticles;

    void Awake()
    {
        // Cached once here, so particle systems added under the prop later are neither played nor
        // stopped.
        _destroyParticles = GetComponentsInChildren<ParticleSystem>();
        StopParticles();

        // The registration handler only unsubscribes itself; the restore handler stays subscribed
        // for the object's lifetime.
        Singletone<LevelPhysicsController>.Instance.OnPhysicsRegistrationComplete += OnPhysicsRegistrationComplete;
        Singletone<LevelPhysicsController>.Instance.OnPhysicsRestoreComplete += OnPhysicsRestoreComplete;
    }

    public void Detonate()
    {
        // Unlike a collision, Detonate bursts at once, with no explosionDelay.
        if (IsExploded) return;

        PlayParticles();
    }

    public bool IsExploded
    {
        get { return _IsExploded; }
    }


    #region Explosion

    void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawWireSphere(transform.position, explosionRadius);
    }

    void OnCollisionEnter(Collision collision)
    {
        if (_IsExploded) return;
        // Contacts with objects on the Track layer never set the prop off.
        if (collision.gameObject.layer.Equals(LayerMask.NameToLayer("Track"))) return;

        // The delayed call is scheduled by name; repeated hits before it runs can queue several
        // calls, and the flag check in PlayParticles stops all but the first.
        if (collision.relativeVelocity.x > DestroyingVelocity)
            Invoke("PlayParticles", explosionDelay);
    }

    void OnPhysicsRegistrationComplete()
    {
        Singletone<LevelPhysicsController>.Instance.OnPhysicsRegistrationComplete -= OnPhysicsRegistrationComplete;
    }

    void OnPhysicsRestoreComplete()
    {
        StopParticles();
        gameObject.GetComponent<MeshRenderer>().enabled = true;
        gameObject.layer = LayerMask.NameToLayer("Track");
        _IsExploded = false;
    }

    private void StopParticles()
    {
        foreach (ParticleSystem particle in _destroyParticles)
            particle.Stop();
    }

    void PlayParticles()
    {
        if (_IsExploded) return;
        // The flag is set before any pushing, so when a chained prop's blast reaches this one, its
        // Detonate returns at once.
        _IsExploded = true;

        if (hasExplosionPower)
        {

            Vector3 explosionPos = transform.position;
            Collider[] colliders = Physics.OverlapSphere(explosionPos, explosionRadius);
            foreach (Collider col in colliders)
            {
                // Only the collider on the bike's own GameObject matches, not colliders on its
                // child parts.
                if (col.gameObject == Singletone<GamePlayController>.Instance.CurrentPlayer.bike.gameObject)
                {
                    BikeControl bike = Singletone<GamePlayController>.Instance.CurrentPlayer.bike;
                    bike.enabled = false;

                    ConfigurableJoint[] cjBike = bike.GetComponentsInChildren<ConfigurableJoint>();
                    foreach (var item in cjBike)
                    {
                        item.breakForce = 0;
                    }

                    var activePlayer = Singletone<GamePlayController>.Instance.CurrentPlayer;

                    Rigidbody[] rigidbodies = activePlayer.GetComponentsInChildren<Rigidbody>();
                    // The same ragdoll steps as a rock death, but the push uses this prop's force
                    // and radius, and Die is called with true.
                    foreach (Rigidbody body in rigidbodies)
                    {
                        body.constraints = RigidbodyConstraints.None;
                        body.useGravity = true;
                        body.mass = 1;
                        body.AddExplosionForce(explosionForce, explosionPos, explosionRadius, 2, ForceMode.VelocityChange);
                    }

                    Singletone<GamePlayController>.Instance.Die(true);
                }

                // Props on the Interactive layer get the same velocity push.
                if (col.gameObject.layer.Equals(LayerMask.NameToLayer("Interactive")))
                {
                    col.rigidbody.AddExplosionForce(explosionForce, explosionPos, explosionRadius, 2, ForceMode.VelocityChange);
                }

                Explosion part_exp = col.gameObject.GetComponent<Explosion>();
                // Other Explosion props that have a rigidbody are pushed and set off in turn; the
                // base.collider check leaves this prop out.
                if (col && col.rigidbody && col != base.collider && part_exp != null)
                {
                    col.rigidbody.AddExplosionForce(explosionForce, explosionPos, explosionRadius, 2, ForceMode.VelocityChange);
                    part_exp.Detonate();
                }
            }
        }
        gameObject.layer = LayerMask.NameToLayer("DeadProps");

        foreach (ParticleSystem particle in _destroyParticles)
            particle.Play();

        foreach (MeshRenderer renderer in transform.GetComponentsInChildren<MeshRenderer>())
        {
            renderer.enabled = false;
        }

        // Particles stop after a random 3 to 4 seconds; the meshes stay hidden until a physics
        // restore.
        Invoke("StopParticles", Random.Range(3f, 4f));
    }

    #endregion
}
