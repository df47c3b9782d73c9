/*
 * Turns drags on a UI knob into Horizontal and Pitch axes for CrossInput. Drag deltas are summed
 * and scaled to a 1920-pixel-wide reference. The knob is offset from its resting anchored position
 * by that sum, clamped to ±max per axis, and the offset divided by max gives axes in -1..1. The
 * knob also rolls up to 10 degrees with the horizontal axis. Ending a drag recenters the knob and
 * zeroes Horizontal, and zeroes Pitch only when resetpitch is set.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;

public class YokePad : MonoBehaviour, IDragHandler, IEndDragHandler
{
  public float max;
  public Vector2 pos;
  private Vector2 currdel = Vector2.zero;
  private Vector3 tmp;
  public float deadzone;
  public bool resetpitch;
  private RectTransform trans;
  private Vector2 recpos;

  void OnEnable()
  {
    trans = GetComponent<RectTransform>();
    StartCoroutine(init());
  }

  IEnumerator init()
  {
    // The resting positions are read only after two end-of-frame waits; recpos is where the knob
    // returns after a drag.
    yield return new WaitForEndOfFrame();
    yield return new WaitForEndOfFrame();
    pos = new Vector2(transform.position.x, transform.position.y);
    recpos = trans.anchoredPosition;
    Debug.Log("acildi " + pos);
  }

  void Update()
  {
  }

  public void OnDrag(PointerEventData eventData)
  {
    // Example: on a 960-pixel-wide screen, a 10-pixel drag adds 20 units.
    currdel += eventData.delta * (1920f / Screen.width);
    Vector2 clamped = currdel;
    clamped.x = Mathf.Clamp(currdel.x, -max, max);
    clamped.y = Mathf.Clamp(currdel.y, -max, max);
    trans.anchoredPosition = recpos + clamped;

    float hor = clamped.x / max;
    float pitch = clamped.y / max;


    tmp = transform.localEulerAngles;
    // Full right deflection (hor 1) rolls the knob to -10 degrees on z.
    tmp.z = hor * -10;
    transform.localEulerAngles = tmp;

    if (deadzone != 0)
    {
      // Remaps values past the deadzone. With deadzone 0.2, hor 0.3 becomes 0.125 and full deflection stays 1.
      if (Mathf.Abs(hor) < deadzone)
        hor = 0f;
      else
        hor = (Mathf.Abs(hor) - deadzone) / (1 - deadzone) * Mathf.Sign(hor);
    }
    // Only Horizontal passes through the deadzone; Pitch is sent linearly.
    CrossInput.SetAxis("Horizontal", hor);
    CrossInput.SetAxis("Pitch", pitch);
  }

  public void OnEndDrag(PointerEventData eventData)
  {
    currdel = Vector2.zero;
    if (resetpitch)
    {
      CrossInput.SetAxis("Pitch", 0f);
      tmp.y = pos.y;
    }
    trans.anchoredPosition = recpos;
    CrossInput.SetAxis("Horizontal", 0f);

    tmp = transform.localEulerAngles;
    tmp.z = 0f;
    transform.localEulerAngles = tmp;
  }
}
