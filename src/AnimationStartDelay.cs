/*
 * Replays an Animator state each time a per-frame counter passes FrameLimit, then restarts
 * counting from StartPoint. For example, FrameLimit 100 with StartPoint 40 plays at frame 101 and
 * then every 61 frames.
 */
using UnityEngine;

public class AnimationStartDelay : MonoBehaviour
{
    public int StartPoint;
    public string AnimationName;

    private Animator Anima;

    private int Count;
    public int FrameLimit = 100;

    private void Awake()
    {
        Anima = GetComponent<Animator>();
    }

    private void Update()
    {
        if (Anima == null)
        {
            return;
        }

        Count++;
        if (Count > FrameLimit)
        {
            PlayAnim();
            Count = StartPoint;
        }
    }

    private void PlayAnim()
    {
        Anima.Play(AnimationName);
    }
}
