/*
 * Fades the alpha of this object's Graphic. XTweener drives ChangeValue with a factor from 0 to 1
 * or back, and value lerps between startAlpha and endAlpha before being written into the colour.
 */
using UnityEngine;
using UnityEngine.UI;

public class XTweenAlpha : XTweener
{
  public float startAlpha;

  public float to = 1.0f;

  public float from;

  public float endAlpha;

  [HideInInspector]
  public float value;

  /// <summary>
  /// Records the Graphic's current alpha, then resets the range to from and to.
  /// </summary>
  public override void SetValue()
  {
    if (GetComponent<Graphic>() != null)
      value = GetComponent<Graphic>().color.a;
    startAlpha = from;
    endAlpha = to;
  }

  public override void ChangeValue(float factor)
  {
    // With from 0 and to 1, a factor of 0.25 gives alpha 0.25.
    value = Mathf.Lerp(startAlpha, endAlpha, factor);
    ObjectType();
  }

  public override void ObjectType()
  {
    if (GetComponent<Graphic>() != null)
    {
      Color c = GetComponent<Graphic>().color;
      c.a = value;
      GetComponent<Graphic>().color = c;
    }
  }

  /// <summary>
  /// SetStartValue tweens from the current alpha to 'to', while SetEndValue runs from 'from' to the
  /// current alpha.
  /// </summary>
  public override void SetStartValue()
  {
    startAlpha = value;
    endAlpha = to;
  }

  public override void SetEndValue()
  {
    startAlpha = from;
    endAlpha = value;
  }
}
