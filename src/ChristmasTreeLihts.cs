/*
 * Runs an endless light chase over the listed objects. Each second exactly one light is lit, in
 * list order. After the last light, all lights blink together three times and the chase restarts
 * from the first.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;


public class ChristmasTreeLihts : MonoBehaviour {

    public List<GameObject> LightsList = new List<GameObject>();

    /// <summary>
    /// Index of the next light to turn on. Reaching the list's count triggers the group blink and a
    /// reset to 0.
    /// </summary>
    int CurrentIndex = 0;

   
    void Start()
    {
        StartCoroutine( LightsSequence());
    }


    IEnumerator LightsSequence()
    {
        while (true)
        {
            // The blink uses five 0.3 second waits, 1.5 seconds in total, and ends with every
            // light off before the first light comes on again.
            if (CurrentIndex == LightsList.Count)
            {
                foreach (GameObject light in LightsList)
                {
                    light.SetActive(true);
                }
                yield return new WaitForSeconds(0.3f);

                foreach (GameObject light in LightsList)
                {
                    light.SetActive(false);
                }
                yield return new WaitForSeconds(0.3f);

                foreach (GameObject light in LightsList)
                {
                    light.SetActive(true);
                }
                yield return new WaitForSeconds(0.3f);

                foreach (GameObject light in LightsList)
                {
                    light.SetActive(false);
                }
                yield return new WaitForSeconds(0.3f);


                foreach (GameObject light in LightsList)
                {
                    light.SetActive(true);
                }

                yield return new WaitForSeconds(0.3f);


                foreach (GameObject light in LightsList)
                {
                    light.SetActive(false);
                }

                CurrentIndex = 0;
            }

            // Clearing every light first leaves only the current one on.
            foreach (GameObject light in LightsList)
            {
                light.SetActive(false);
            }

            LightsList[CurrentIndex].SetActive(true);
            CurrentIndex++;

            yield return new WaitForSeconds(1f);
        }

    }

}
