/*
 * Shades a UI mesh with a vertical gradient, blending each vertex colour from bottomColor to
 * topColor by its height between the lowest and highest vertex. When sibling XTweenColor or
 * XTweenAlpha components exist, their values overwrite the stored colours first.
 */
using UnityEngine.UI;
using UnityEngine;

/// <summary>
/// Effect that can be used to fill graphic with colour values
/// </summary>
public class XGradient : BaseMeshEffect
{
  [SerializeField]
  private Color32 topColor = Color.white;
  [SerializeField]
  private Color32 bottomColor = Color.black;

  public override void ModifyMesh(Mesh aMesh)
  {
    // The tween values are written into the serialized fields, so they remain after this call.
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

    if (!IsActive() || aMesh.vertices.Length == 0)
      return;

    var vertices = aMesh.vertices;
    var count = vertices.Length;
    float bottomY = vertices[0].y;
    float topY = vertices[0].y;
    // Both bounds start at the first vertex, so a single pass finds the lowest and highest y.
    for (var index = 1; index < count; ++index)
    {
      var y = vertices[index].y;
      if (y > topY)
        topY = y;
      else if (y < bottomY)
        bottomY = y;
    }
    float uiElementHeight = topY - bottomY;

    var colors = aMesh.colors;
    for (var index = 0; index < count; ++index)
      colors[index] = Color32.Lerp(bottomColor, topColor, (vertices[index].y - bottomY) / uiElementHeight);
    aMesh.colors = colors;
  }

  public override void ModifyMesh(VertexHelper vh)
  {
  }
}
