using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Tweens the full colour of this object's Graphic, including alpha, between startColor and
/// endColor as XTweener moves the factor.
/// </summary>
public class XTweenColor : XTweener
{
  public Color startColor;

  public Color to = Color.white;

  public Color from = Color.clear;

  public Color endColor;

  [HideInInspector]
  public Color value;

  /// <summary>
  /// Records the Graphic's current colour, then resets the range to from and to.
  /// </summary>
  public override void SetValue()
  {
    if (GetComponent<Graphic>() != null)
      value = GetComponent<Graphic>().color;
    startColor = from;
    endColor = to;
  }

  public override void ChangeValue(float factor)
  {
    // Each channel is lerped on its own, so going from clear to white at a factor of 0.5 gives
    // (0.5, 0.5, 0.5, 0.5).
    value = Color.Lerp(startColor, endColor, factor);
    ObjectType();
  }

  public override void ObjectType()
  {
    if (GetComponent<Graphic>() != null)
      GetComponent<Graphic>().color = value;
  }

  /// <summary>
  /// SetStartValue runs from the current colour to 'to', while SetEndValue runs from 'from' to the
  /// current colour.
  /// </summary>
  public override void SetStartValue()
  {
    startColor = value;
    endColor = to;
  }

  public override void SetEndValue()
  {
    startColor = from;
    endColor = value;
  }
}
