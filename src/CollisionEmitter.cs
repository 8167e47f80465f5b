/*
 * When a collider tagged "Bike" hits this object, spawns one copy of the Particles prefab at each
 * contact point of that collision.
 */
using UnityEngine;

public class CollisionEmitter : MonoBehaviour
{
    public GameObject Particles;

    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "Bike")
        {
            foreach (ContactPoint contact in collision.contacts)
            {
                GameObject part = Instantiate(Particles) as GameObject;
                part.transform.position = contact.point;
            }
        }
    }
}
