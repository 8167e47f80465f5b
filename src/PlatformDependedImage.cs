/*
 * Turns on the store icon for the running platform; on any other platform neither icon is turned
 * on here.
 */
using UnityEngine;

public class PlatformDependedImage : MonoBehaviour
{
    public GameObject IosIcon;
    public GameObject GoogleIcon;

	// Use this for initialization
	void Start () {
        if (Application.platform == RuntimePlatform.Android)
            GoogleIcon.SetActive(true);
        if (Application.platform == RuntimePlatform.IPhonePlayer)
            IosIcon.SetActive(true);
    }
}
