/*
 * Rescales a Text's font size once at startup, then removes itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextSizeFixer : MonoBehaviour {

    Text txt;

	// Use this for initialization
	void Start () {
        txt = GetComponent<Text>();
        // The height terms cancel, so the size becomes screen width divided by the authored size;
        // for example, width 1080 and size 30 give 36.
        txt.fontSize = Mathf.FloorToInt(Screen.height / (txt.fontSize * ((float)Screen.height / (float)Screen.width)));
        txt.resizeTextForBestFit = false;
        Destroy(this);
    }	
}
