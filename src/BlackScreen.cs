/*
 * Fades a UI Image's alpha in steps of 0.1 per frame and reports when each fade ends. FadeIn
 * raises OnFadeIdCompleteAction once covered. FadeOut raises OnFadeOutCompleteAction and then
 * hides the object. FadeInAndOut covers the screen, runs WhenScreenIsBlack once, waits 0.4 s and
 * uncovers again. All the coroutines share the one colour field.
 */
using UnityEngine;
using System;
using System.Collections;
using UnityEngine.UI;

public class BlackScreen : MonoBehaviour
{

    Image img;
    public Action OnFadeIdCompleteAction = delegate { };
    public Action OnFadeOutCompleteAction = delegate { };
    public Action WhenScreenIsBlack;

    Color black;

    void Awake ()
    {
        img = GetComponent<Image>();

        // Only the alpha is changed afterwards; the colour channels keep these values for every
        // fade.
        black.a = 0f;
        black.r = 255f;
        black.g = 255f;
        black.b = 255f;
	}

    public void FadeIn()
    {
        gameObject.SetActive(true);
        StartCoroutine(ToBlack());
    }

    public void FadeOut()
    {
        gameObject.SetActive(true);
        StartCoroutine(ToTransparent());
    }

    public void FadeInAndOut()
    {
        gameObject.SetActive(true);
        StartCoroutine(ToBlackFull());
    }

    IEnumerator ToBlack()
    {
        black.a = 0f;
        // Stepping by 0.1 from 0 takes about ten frames; the loop ends with alpha at or just above
        // 1.
        while (black.a < 1f)
        {
            black.a += 0.1f;
            img.color = black;
            yield return null;
        }

        yield return new WaitForSeconds(0.1f);

        OnFadeIdCompleteAction();
    }

    IEnumerator ToTransparent()
    { 
        // The alpha of 1 reaches the image only on the first step, so during the 0.1 s wait the
        // image keeps its current colour.
        black.a = 1f;
        yield return new WaitForSeconds(0.1f);
        
        while (black.a > 0f)
        {
            black.a -= 0.1f;
            img.color = black;
            yield return null;
        }

        OnFadeOutCompleteAction();
        
        gameObject.SetActive(false);
    }

    IEnumerator ToBlackFull()
    {
        // Continues from the current alpha instead of resetting it.
        while (black.a < 1f)
        {
            black.a += 0.1f;
            img.color = black;
            yield return null;
        }

        WhenScreenIsBlack();
        // WhenScreenIsBlack is called without a null check, so it must be set before the fade;
        // clearing it keeps a later fade from running the old action.
        WhenScreenIsBlack = null;

        yield return new WaitForSeconds(0.4f);


        // Waits on the nested fade so this coroutine ends only when the screen is clear.
        yield return StartCoroutine(ToTransparentFull());
    }

    IEnumerator ToTransparentFull()
    {
       
        while (black.a > 0f)
        {
            black.a -= 0.1f;
            img.color = black;
            yield return null;
        }

        gameObject.SetActive(false);
    }
}
