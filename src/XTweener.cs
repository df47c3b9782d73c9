using UnityEngine;

public abstract class XTweener : MonoBehaviour
{
  public float duration = 0.5f;

  public bool resetAndPlayOnEnable = true;

  private float factor;

  private bool forward = true;

  private bool running;

  public abstract void SetValue();

  public abstract void ChangeValue(float factor);

  public abstract void ObjectType();

  public abstract void SetStartValue();

  public abstract void SetEndValue();

  void Awake()
  {
    SetValue();
  }

  void OnEnable()
  {
    if (resetAndPlayOnEnable)
    {
      SetValue();
      factor = 0;
      forward = true;
      running = true;
    }
  }

  void Update()
  {
    if (!running)
      return;
    float step = duration > 0 ? Time.unscaledDeltaTime / duration : 1;
    factor = Mathf.Clamp01(forward ? factor + step : factor - step);
    ChangeValue(factor);
    if (factor == (forward ? 1 : 0))
      running = false;
  }

  /// <summary>
  /// Tweens from the current value to the end; factor goes from 0 to 1.
  /// </summary>
  public void PlayForward()
  {
    SetStartValue();
    factor = 0;
    forward = true;
  }

  /// <summary>
  /// Tweens from the current value back to the start; factor goes from 1 to 0.
  /// </summary>
  public void PlayReverse()
  {
    SetEndValue();
    factor = 1;
    forward = false;
  }

  public void SetActive(bool active)
  {
    running = active;
  }
}
