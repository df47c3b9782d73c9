/*
 * Applies a horizontal gradient to a UI graphic. ModifyMesh takes the triangle vertex stream from
 * the VertexHelper, and ModifyVertices colours each vertex by its x between the leftmost and
 * rightmost vertex. The stream is then written back. Despite the field names, bottomColor lands on
 * the left edge and topColor on the right.
 */
using UnityEngine.UI;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Effect that can be used to fill graphic with colour values
/// </summary>
public class XHGradient : BaseMeshEffect
{
  [SerializeField]
  public Color32 topColor = Color.white;
  [SerializeField]
  public Color32 bottomColor = Color.black;

  public override void ModifyMesh(VertexHelper vh)
  {
    if (!IsActive())
      return;

    List<UIVertex> verts = new List<UIVertex>();
    vh.GetUIVertexStream(verts);

    ModifyVertices(verts);

    // The helper is cleared first so that the recoloured triangles replace the old geometry
    // instead of being added to it.
    vh.Clear();
    vh.AddUIVertexTriangleStream(verts);

  }

  public void ModifyVertices(List<UIVertex> vertexList)
  {
    // As in the vertical gradient, tween values overwrite the public colour fields and persist.
    if (GetComponent<XTweenColor>() != null)
    {
      topColor = GetComponent<XTweenColor>().value;
    }
    if (GetComponent<XTweenAlpha>() != null)
    {
      Color alpha = topColor;
      alpha.a = GetComponent<XTweenAlpha>().value;
      topColor = alpha;
      Color alpha2 = bottomColor;
      alpha2.a = GetComponent<XTweenAlpha>().value;
      bottomColor = alpha2;
    }
    if (!IsActive() || vertexList.Count == 0)
      return;

    int count = vertexList.Count;
    float bottomX, topX;
    bottomX = vertexList[0].position.x;
    topX = vertexList[0].position.x;

    for (int i = 1; i < count; i++)
    {
      float x = vertexList[i].position.x;
      if (x > topX)
      {
        topX = x;
      }
      else if (x < bottomX)
      {
        bottomX = x;
      }
    }
    float uiElementWidth = topX - bottomX;

    for (int i = 0; i < count; i++)
    {
      var vertex = vertexList[i];
      // Example: x from -50 to 50 gives a width of 100, so a vertex at x 0 gets the midpoint
      // colour.
      vertex.color = Color32.Lerp(bottomColor, topColor, (vertexList[i].position.x - bottomX) / uiElementWidth);
      vertexList[i] = vertex;
    }
  }
}
