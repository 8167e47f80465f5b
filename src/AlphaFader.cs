/*
 * Fades an Image's alpha from the From colour toward To's alpha, or back, in equal steps over
 * FadeTime.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class AlphaFader : MonoBehaviour
{
    Image img;
    Color Current;
    float TimeAdd = 0.01f;
    public float FadeTime;

    public Color From;
    public Color To;

    void Awake()
    {
        img = GetComponent<Image>();
        img.color = From;
    }

    public void FadeIn()
    {
        Current = From;
        // The step is To's alpha split over FadeTime/0.01 ticks; for example, To.a = 1 and
        // FadeTime = 0.5 give 50 steps of 0.02.
        float toAdd = To.a / (FadeTime / TimeAdd);

        StopAllCoroutines();
        StartCoroutine(Fadeing(toAdd));
    }

    public void FadeOut()
    {
        Current = To;
        float toAdd = To.a / (FadeTime / TimeAdd);
        StopAllCoroutines();
        StartCoroutine(Fadeing(-toAdd));
    }

    IEnumerator Fadeing(float a)
    {
        float Timer = 0;
        while (Timer < FadeTime)
        {
            Current.a += a;
            img.color = Current;


            // The timer moves 0.01 per frame rather than by real time, so the fade lasts
            // FadeTime/0.01 frames.
            Timer += TimeAdd;
            yield return null;
        }
    }
}
