/*
 * At start, sets the sorting layer and order of this object's particle system renderer when Type
 * is particle; the renderer option does nothing.
 */
using UnityEngine;

public enum SortingType
{
    particle,
    renderer
}

public class RendererSortingLayer : MonoBehaviour
{
    public SortingType Type;

    /// <summary>
    /// Default values for the particle case: the "foreground" layer with order 2.
    /// </summary>
    public string ParticleLayerName = "foreground";
    public int ParticleSortingOrder = 2;

    void Start()
    {
        switch (Type)
        {
            case SortingType.particle:
                particleSystem.renderer.sortingLayerName = ParticleLayerName;
                particleSystem.renderer.sortingOrder = ParticleSortingOrder;
                break;

            case SortingType.renderer:
                break;
        }
    }
}
