/*
 * Wraps one animation clip in a serializable class so it can be stored as a field.
 */
using UnityEngine;
using System;
[Serializable]
public class BlendedSofaAnimationData 
{
    public AnimationClip Clip;
}
