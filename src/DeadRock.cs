/*
 * On contact with anything on the Vehicle, Wheels or Rider layers, turns the current player into a
 * ragdoll and reports a death. Bike control is switched off, the bike's joints are made to break,
 * and every rigidbody under the player is freed and pushed away from the first contact point
 * before the game controller's Die is called.
 */
using UnityEngine;

public class DeadRock : MonoBehaviour
{

    void OnCollisionEnter(Collision collisionInfo)
    {
        if (collisionInfo.gameObject.layer == LayerMask.NameToLayer("Vehicle") || collisionInfo.gameObject.layer == LayerMask.NameToLayer("Wheels") || collisionInfo.gameObject.layer == LayerMask.NameToLayer("Rider"))
        {
            BikeControl bike = Singletone<GamePlayController>.Instance.CurrentPlayer.bike;

            bike.enabled = false;

            ConfigurableJoint[] cjBike = bike.GetComponentsInChildren<ConfigurableJoint>();
            foreach (var item in cjBike)
            {
                // A break force of zero lets any load break the joint, so the bike's parts come
                // apart.
                item.breakForce = 0;
            }

            var activePlayer = Singletone<GamePlayController>.Instance.CurrentPlayer;

            Rigidbody[] rigidbodies = activePlayer.GetComponentsInChildren<Rigidbody>();
            foreach (Rigidbody body in rigidbodies)
            {
                body.constraints = RigidbodyConstraints.None;
                body.useGravity = true;
                body.mass = 1;
                // A velocity change of 1.2 within radius 2 and upward modifier 2; VelocityChange
                // ignores mass, so the mass set above does not scale this push.
                body.AddExplosionForce(1.2f, collisionInfo.contacts[0].point, 2, 2, ForceMode.VelocityChange);
            }

            Singletone<GamePlayController>.Instance.Die();
        }
    }
}
