/*
 * Loads a bike prefab asynchronously and prepares it for the garage, for gameplay or as a ghost.
 * CreateBike stores the mode in a static field and works out the level, then builds a resource
 * path. When the loader reports the object, ObjectLoadedAction customizes the rider where needed
 * and adjusts components for the mode. It then raises ActionBikeLoaded, or ActionGhostBikeLoaded
 * for ghosts.
 */
using UnityEngine;
using System;

public enum BikeCreationMode
{
    Garage,
    Gameplay,
    Ghost
}

public class BikeFactory : MonoBehaviour
{
    /// <summary>
    /// Both events start with an empty delegate, so they can be invoked when nothing has
    /// subscribed.
    /// </summary>
    public static event Action<Player> ActionBikeLoaded = delegate {};
    public static event Action<GhostPlayer> ActionGhostBikeLoaded = delegate {};

    static BikeCreationMode _Mode = BikeCreationMode.Garage;

    /// <summary>
    /// A level of -1 means the bike's own current level is used, through the one-argument
    /// CreatePlayer.
    /// </summary>
    public static void CreateBike(string bikeId, BikeCreationMode creationMode, int level = -1)
    {
        _Mode = creationMode;
        if (level != -1)
        {
            CreatePlayer(bikeId, level);
        }
        else
        {
            CreatePlayer(bikeId);
        }
    }

    static void PrepareForGameplay(Player player)
    {
        var V2dController = player.bike.gameObject.GetComponent<V2DInputController>();
        // On iPhone and Android the input controller is removed. On other platforms one is added
        // if the prefab lacks it.
        if (V2dController == null)
        {
            if(Application.platform != RuntimePlatform.IPhonePlayer &&
               Application.platform != RuntimePlatform.Android)
            player.bike.gameObject.AddComponent<V2DInputController>();               
        }
        else
        {
            if (Application.platform == RuntimePlatform.IPhonePlayer
                || Application.platform == RuntimePlatform.Android)
            {
                UnityEngine.Object.Destroy(V2dController);
            }
        }
        
    }

    static void PrepareForGarage(Player player)
    {
        player.gameObject.AddComponent<ChooseBikePrefabCleaner>();
    }

    static void PrepareAsGhost(Player player)
    {
        GhostPlayer gPlayer = player.gameObject.AddComponent<GhostPlayer>();
        ActionGhostBikeLoaded(gPlayer);
    }

    /// <summary>
    /// Falls back to level 0, which is the unsuffixed prefab, when the config has no template for
    /// the id.
    /// </summary>
    static void CreatePlayer(string bikeId)
    {
        var bikeTemplate = BikesConfig.Instance.GetBikeTemplate(bikeId);
        if (bikeTemplate != null)
        {
            CreatePlayer(bikeId, bikeTemplate.CurrentLevel);
        }
        else
        {
            CreatePlayer(bikeId, 0);
        }
    }

    static void CreatePlayer(string bikeId, int level)
    {
        string levelSuffix = string.Empty;
        // Only positive levels get a suffix. Level 2 of bike "x" loads RESOURCES_BIKES_PATH +
        // "x_level2", while level 0 loads RESOURCES_BIKES_PATH + "x".
        if (level > 0)
        {
            levelSuffix = "_level" + level;
        } 

        var resourcePath = GameConfig.RESOURCES_BIKES_PATH
                         + bikeId
                         + levelSuffix;
        
        var bikeLoader = PrefabAsyncLoader.Create(resourcePath);
        // The mode is copied into a local so the callback keeps this request's mode. Another
        // CreateBike call may change the static field before loading finishes.
        BikeCreationMode mode = _Mode;
        bikeLoader.ObjectLoadedAction += playerobject => ObjectLoadedAction(playerobject, mode);
    }

    static void ObjectLoadedAction(GameObject playerobject, BikeCreationMode mode)
    {
        Player player = playerobject.GetComponent<Player>();

        switch (mode)
        {
            case BikeCreationMode.Gameplay:
                Singletone<CustomizationController>.Instance.CustomizeRider(player);
                PrepareForGameplay(player);
                ActionBikeLoaded(player); 
                break;
            case BikeCreationMode.Garage:
                Singletone<CustomizationController>.Instance.CustomizeRider(player);
                PrepareForGarage(player);
                ActionBikeLoaded(player);
               
                break;
            // Ghost bikes skip rider customization and do not raise ActionBikeLoaded.
            case BikeCreationMode.Ghost:
                PrepareAsGhost(player);
                break;

        }
    }
}
