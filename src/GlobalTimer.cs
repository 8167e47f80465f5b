/*
 * Stores the current local time as text under "LaunchDate" in PlayerPrefs, on the first run only.
 */
using System;
using UnityEngine;

public class GlobalTimer : MonoBehaviour {

	void Start () {
        if (!PlayerPrefs.HasKey("LaunchDate"))
        {
            string tempString = DateTime.Now.ToString();
            PlayerPrefs.SetString("LaunchDate", tempString);
        }
      
	}

}
