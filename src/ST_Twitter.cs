/*
 * Captures the full screen into a texture and shares it to Twitter with fixed hashtag text.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class ST_Twitter : SA_Singleton<ST_Twitter> {



    public void PostScreenshot()
    {
        StartCoroutine(PostTWScreenshot());
       
    }

    IEnumerator PostTWScreenshot() {

		// Reading pixels after rendering finishes captures the complete frame. The texture is
		// destroyed once it has been passed to the share call.
		yield return new WaitForEndOfFrame();
		int width  = Screen.width;
		int height = Screen.height;
		Texture2D tex = new Texture2D (width, height, TextureFormat.RGB24, false);
		tex.ReadPixels (new Rect (0, 0, width, height), 0, 0);
		tex.Apply ();
 
        SPShareUtility.TwitterShare("#StickmanTrials @StickmanTrials", tex);
        GameObject.Destroy(tex);
    }

}
