/*
 * Supplies wheel particle effects for the current track. Awake loads a slip effect chosen by scene
 * name and keeps it hidden as a template. CreateBikeParticles copies it onto engine-driven wheels
 * and gives every wheel emitter a landing dust effect, which FallParticle replays.
 */
using System.Collections.Generic;
using UnityEngine;


public class ParticleController : Singletone<ParticleController>
{
    public GameObject SlipParticle;
    public Dictionary<Wheel2D, ParticleSystem> LandingParticles;
   
    void Awake()
    {
        string SlipParticName = "Rubber_Slip";
        // Track1 to Track15 use rubber slip and Track16 to Track25 use stones. Any other scene
        // keeps the rubber default.
        switch (Application.loadedLevelName)
        {
            case "Track1":
            case "Track2":
            case "Track3":
            case "Track4":
            case "Track5":
            case "Track6":
            case "Track7":
            case "Track8":
            case "Track9":
            case "Track10":
            case "Track11":
            case "Track12":
            case "Track13":
            case "Track14":
            case "Track15":
                SlipParticName = "Rubber_Slip";
                break;
            case "Track16":
            case "Track17":
            case "Track18":
            case "Track19":
            case "Track20":
            case "Track21":
            case "Track22":
            case "Track23":
            case "Track24":
            case "Track25":
                SlipParticName = "Stones_Slip";
                break;
        }

        SlipParticle = ResourcesManager.LoadParticle(SlipParticName);
        SlipParticle.SetActive(false);
    }


    public void CreateBikeParticles()
    {
        
        var emmiters = FindObjectsOfType<WheelEmiterPosition>();
        // The map is rebuilt on each call, so only the wheels found this time are mapped. A second
        // emitter on the same wheel would make Add throw.
        LandingParticles = new Dictionary<Wheel2D, ParticleSystem>();
        foreach (var emiter in emmiters)
        {
            // Only wheels connected to the engine get a slip effect.
            if (emiter.wheel.IsConnectedToEngine)
            {
                var rotatepart = Instantiate(SlipParticle) as GameObject;
                rotatepart.transform.parent = emiter.transform;
                rotatepart.transform.localPosition = Vector3.zero;
                rotatepart.GetComponent<SmartEmmiter>().ActivateEmiision();
            }
            

            var fallPart = ResourcesManager.LoadParticle("Landing_Dust_smoke");
            // Stopped right away so the dust shows only when FallParticle plays it.
            fallPart.particleSystem.Stop();
            fallPart.transform.parent = emiter.transform;
            fallPart.transform.localPosition = Vector3.zero;
            LandingParticles.Add(emiter.wheel, fallPart.particleSystem);
        }
    }

    public void FallParticle(Wheel2D wheel, float rate)
    {
        // Does nothing until CreateBikeParticles has built the map.
        if (LandingParticles != null)
        {
            if (LandingParticles.ContainsKey(wheel))
            {
                LandingParticles[wheel].Play();
            }
            else
            {
                Debug.LogWarning("Landing Particle Not found");
            }
        }
    }

  
}
