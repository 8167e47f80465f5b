/*
 * Loops a legacy Animation component between an idle clip and randomly picked clips. PlayIdle
 * crossfades to idle and schedules StartFade after a random delay. StartFade crossfades to a
 * picked clip and schedules PlayIdle after that clip's length, so the two keep rescheduling each
 * other through Invoke.
 */
using System.Collections.Generic;
using UnityEngine;

public class SofaAnimationController : MonoBehaviour
{
    public AnimationClip idle;
    public TPSpriteAnimation GloaAnimation;

    public float FadeStartMin = 1;
    public float FadeStartMax = 3;

    public List<BlendedSofaAnimationData> StickmanAnimations;

    private int lastIndex = -1;

    public void Start()
    {
        PlayIdle();
    }

    public void StartFade()
    {
        int index = 0;
        bool indexDetermined = false;
        while (!indexDetermined)
        {
            index = UnityEngine.Random.Range(0, StickmanAnimations.Count);
            // A clip is not picked twice in a row. With a single clip, any index is accepted,
            // because the loop could not end otherwise.
            if (index != lastIndex || StickmanAnimations.Count < 2)
            {
                lastIndex = index;
                indexDetermined = true;
            }
        }

        BlendedSofaAnimationData data = StickmanAnimations[index];

        if(data.Clip.name.Equals("Goal"))
        {
            // For a clip named "Goal", ShowGolaAnim runs 3 seconds later, and it schedules
            // HideGolaAnim one second after that.
            Invoke("ShowGolaAnim", 3f);
        }

        animation.CrossFade(data.Clip.name, 0.4f);
        Invoke("PlayIdle", data.Clip.length);
    }

    private void ShowGolaAnim()
    {
        Invoke("HideGolaAnim", 1f);
    }

    private void HideGolaAnim()
    {
    }

    public void PlayIdle()
    {
        animation.CrossFade(idle.name, 0.4f);
        // The delay is a random float between FadeStartMin and FadeStartMax, which is 1 to 3
        // seconds by default.
        Invoke("StartFade", UnityEngine.Random.Range(FadeStartMin, FadeStartMax));
    }

}
