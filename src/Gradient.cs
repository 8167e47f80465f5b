/*
 * Colours UI vertices with a two-colour gradient as a BaseVertexEffect. ModifyVertices finds how
 * far the vertices extend along x or y. It then colours each vertex by its place in that range:
 * bottom colour at the low end, top colour at the high end. Horizontal picks the axis, and
 * SetColors replaces both colours.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[AddComponentMenu("UI/Effects/Gradient")]
public class Gradient : BaseVertexEffect
{
	[SerializeField]
	private Color32 topColor = Color.white;
	[SerializeField]
	private Color32 bottomColor = Color.black;
    public bool Horizontal;

   public void SetColors(Color top, Color bottom)
    {
        // Color converts implicitly to Color32, so each channel is rounded to a byte.
        topColor = top;
        bottomColor = bottom;
    }


    public override void ModifyVertices(List<UIVertex> vertexList)
    {
        if (!IsActive())
        {
            return;
        }

        int count = vertexList.Count;
        if (count == 0)
        {
            return;
        }

        if (Horizontal)
        {
            // Both bounds start at the first vertex, so the scan over the rest needs no sentinel
            // values.
            float bottomX = vertexList[0].position.x;
            float topX = vertexList[0].position.x;

            for (int i = 1; i < count; i++)
            {
                float value = vertexList[i].position.x;
                // The bounds start equal and only widen, so no value can be both above the maximum
                // and below the minimum, and else-if misses nothing.
                if (value > topX)
                {
                    topX = value;
                }
                else if (value < bottomX)
                {
                    bottomX = value;
                }
            }

            float width = topX - bottomX;

            for (int i = 0; i < count; i++)
            {
                UIVertex uiVertex = vertexList[i];
                // With bottomX −50 and topX 50, a vertex at x 0 gives 0.5, halfway between the two
                // colours.
                uiVertex.color = Color32.Lerp(bottomColor, topColor, (uiVertex.position.x - bottomX) / width);
                vertexList[i] = uiVertex;
            }
        }
        else
        {
            float bottomY = vertexList[0].position.y;
            float topY = vertexList[0].position.y;

            for (int i = 1; i < count; i++)
            {
                float y = vertexList[i].position.y;
                if (y > topY)
                {
                    topY = y;
                }
                else if (y < bottomY)
                {
                    bottomY = y;
                }
            }

            float height = topY - bottomY;

            for (int i = 0; i < count; i++)
            {
                UIVertex uiVertex = vertexList[i];
                // Same on y: the lowest vertex gets bottomColor and the highest gets topColor.
                uiVertex.color = Color32.Lerp(bottomColor, topColor, (uiVertex.position.y - bottomY) / height);
                vertexList[i] = uiVertex;
            }
        }
    }
}
