using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Writes the app version from the Google Analytics settings into this object's Text at Start.
/// </summary>
public class VersionText : MonoBehaviour
{
    void Start()
    {
        GetComponent<Text>().text = GoogleAnalyticsSettings.Instance.AppVersion;
    }

}
