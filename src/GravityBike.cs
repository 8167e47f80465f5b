/*
 * Pushes every rigidbody inside its trigger along the object's up axis each physics step, with
 * power setting the strength and direction. A negative power switches the visuals to a red glow
 * and downward arrows. The tracked bodies are dropped whenever GamePlayController reports a bike
 * spawn.
 */
using UnityEngine;
using System.Collections.Generic;



public class GravityBike : MonoBehaviour
{
    private const float max_heigth = 2f;
    private Player pl;
    public float power = 10f;
    private List<Collider> objects = new List<Collider>();
    private List<Rigidbody> bodyes = new List<Rigidbody>();

    void Awake()
    {
        // Because of this subscription the list is cleared on every respawn, so bodies from a
        // previous attempt stop receiving force.
        Singletone<GamePlayController>.Instance.OnSpawnBike += OnSpawnBike;
        if (power < 0)
        {
            var childrens = gameObject.GetComponentsInChildren<Transform>();
            foreach (var tr in childrens)
            {
                if (tr.gameObject.name.Contains("flicker"))
                {
                    tr.gameObject.renderer.material.mainTexture = Resources.Load("Textures/glow_red") as Texture;
                    break;
                }
            }
            transform.FindChild("arrows").gameObject.SetActive(false);
            transform.FindChild("arrows_down").gameObject.SetActive(true);
        }
        else
        {
            transform.FindChild("arrows").gameObject.SetActive(true);
            transform.FindChild("arrows_down").gameObject.SetActive(false);
        }
    }

    void OnSpawnBike()
    {
        bodyes.Clear();
    }

    void FixedUpdate()
    {
        
        if (bodyes.Count > 0)
        {
            foreach (var b in bodyes)
            {
                if(b != null)
                b.AddForce(transform.up * power, ForceMode.Acceleration);
            }
        }
    }

    void OnBikeTriggered()
    {
    }

    void OnBikeOut()
    {
        objects.Clear();
    }

    void OnTriggerEnter(Collider triggeredObject)
    {
        // A rigidbody is tracked once even if several of its colliders enter.
        if (triggeredObject.rigidbody != null && !bodyes.Contains(triggeredObject.rigidbody))
        {
            bodyes.Add(triggeredObject.rigidbody);
        }
    }

    void OnTriggerExit(Collider triggeredObject)
    {
        if (triggeredObject.rigidbody != null && bodyes.Contains(triggeredObject.rigidbody))
        {
            bodyes.Remove(triggeredObject.rigidbody);
        }
    }
}
