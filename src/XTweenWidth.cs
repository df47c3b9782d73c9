/*
 * Tweens the x of a RectTransform's sizeDelta, with XTweener driving the calls. SetValue reads the
 * current width and sets the range from→to. SetStartValue and SetEndValue use the current width as
 * one end of the range.
 */
using UnityEngine;

public class XTweenWidth : XTweener
{
  public float startWidth;

  public float to;

  public float from = 100.0f;

  public float endWidth;

  [HideInInspector]
  public string type;

  [HideInInspector]
  public float value;

  public override void SetValue()
  {
    value = GetComponent<RectTransform>().sizeDelta.x;
    startWidth = from;
    endWidth = to;
  }

  public override void ChangeValue(float factor)
  {
    // Example: a range of 100 to 300 at factor 0.5 gives a width of 200.
    value = Mathf.Lerp(startWidth, endWidth, factor);
    ObjectType();
  }

  public override void ObjectType()
  {
    Vector2 tmp = GetComponent<RectTransform>().sizeDelta;
    tmp.x = value;
    GetComponent<RectTransform>().sizeDelta = tmp;
  }

  public override void SetStartValue()
  {
    startWidth = value;
    endWidth = to;
  }

  public override void SetEndValue()
  {
    startWidth = from;
    endWidth = value;
  }
}
