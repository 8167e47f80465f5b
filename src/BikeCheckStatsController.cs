/*
 * Shows one stat row's verdict by enabling exactly one of ImageOk or ImageHard, either at once or
 * after a delay through a coroutine; its UIController holds the matching bars.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

    public class BikeCheckStatsController : MonoBehaviour
    {
     
        public BikeStatsUIController UIController;

        public Image ImageOk;

        public Image ImageHard;

        private void Start()
        {

        }

        public void StopAnimation()
        {
            // Cancels a pending delayed SetStatus so that a later immediate result is not
            // overwritten.
            StopAllCoroutines();
        }

        public void SetStatusImmediate(bool statusOk)
        {
            ImageOk.enabled = statusOk;
            ImageHard.enabled = !statusOk;
        }

        public void SetStatus(bool statusOk, float delay)
        {
            StartCoroutine(setStatus(statusOk, delay));
        }

        private IEnumerator setStatus(bool statusOk, float delay)
        {
            yield return new WaitForSeconds(delay);

            ImageOk.enabled = statusOk;
            ImageHard.enabled = !statusOk;
            yield return null;
        }
    }
