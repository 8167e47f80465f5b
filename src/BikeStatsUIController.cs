/*
 * Draws one stat as two overlaid sliders. mainSlider holds the smaller of the bike and track
 * values and upgradeSlider the larger, tinted upgradeColor when the bike exceeds the track and red
 * otherwise.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

    public class BikeStatsUIController : MonoBehaviour
    {
        public Text label;

        public Slider mainSlider;

        public Slider upgradeSlider;

        public Image upgradeSliderImage;

        private Color upgradeColor = new Color(.74f, 1, .07f);



        private void Start()
        {

        }

        public void StopAnimation()
        {
            StopAllCoroutines();
        }

        public void SetLevel(int current, int next, bool showNewLevel = true)
        {
            mainSlider.value = current;
            upgradeSlider.enabled = showNewLevel;
            if (showNewLevel)
            {
                // E.g. current 7, next 5 gives main 5 and upgrade 7 in upgradeColor; current 3,
                // next 6 gives main 3 and upgrade 6 in red; equal values take the red branch.
                if (current > next)
                {
                    upgradeSliderImage.color = upgradeColor;
                    upgradeSlider.value = current;
                    mainSlider.value = next;
                }
                else
                {
                    upgradeSliderImage.color = Color.red;
                    upgradeSlider.value = next;
                    mainSlider.value = current;
                }
            }
        }

        public void SetLevelInverted(int current, int next, bool showNewLevel = true)
        {
            // Swaps the arguments so the second value is treated as the current one.
            SetLevel(next, current, showNewLevel);
        }

        public void SetLevelAnimated(int current, int next, bool showNewLevel = true)
        {
            if (current > next)
            {
                upgradeSliderImage.color = upgradeColor;
                StartCoroutine(animateValue(mainSlider, 0, next));
                // Waits next / 100 s, about the main bar's climb time; with current above next the
                // loop adds nothing, so the bar simply shows current.
                StartCoroutine(animateValue(upgradeSlider, current, next, next / 100f));
            }
            else
            {
                upgradeSliderImage.color = Color.red;
                StartCoroutine(animateValue(mainSlider, 0, current));
                StartCoroutine(animateValue(upgradeSlider, current, next, current / 100f));
            }
        }

        private IEnumerator animateValue(Slider slider, int startValue, int targetValue, float delay = 0)
        {
            yield return new WaitForSeconds(delay);
            slider.value = startValue;
            // Steps by one after each wait of at least 0.01 s until reaching targetValue; when
            // start is not below target, it only sets startValue.
            for (int i = startValue; i < targetValue; i++)
            {

                yield return new WaitForSeconds(0.01f);
                slider.value += 1;
            }
            yield return null;
        }
    }
