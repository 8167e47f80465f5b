using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Picks this Image's sprite from the player's region when the object wakes. Other region values
/// leave the sprite as set in the scene.
/// </summary>
public class LocalePictureSwitch : MonoBehaviour {

    public Sprite SngImage;
    public Sprite OthersImage;

    void Awake()
    {
        var ime = GetComponent<Image>();
        switch (PlayerData.CurrentLocation)
        {
            case UserLocation.Sng:
                ime.sprite = SngImage;
                return ;
            case UserLocation.Other:
                ime.sprite = OthersImage;
                return;
        }
    }
}
