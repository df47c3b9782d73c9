/*
 * Toggle widget. Each click flips a local flag, sends the new bool to the bound entry's parameter
 * delegate, then recolors the Image and optionally rotates a target RectTransform. The flag starts
 * false and is never read back from the entry, so the first click always sends true.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using JsonFx.Serialization;

public class GGUI_Switch : GGUI,IPointerClickHandler {


    public bool useColors;
    public Color cenabled,cdisabled;

    bool v;
    Image im;
    public bool animate;
    public float torotate;
    public RectTransform toanimate;
    public override void Start()
    {
        base.Start();

        im=GetComponent<Image>();
        SetColor();
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // The assignment flips v before the call, so the handler receives a one-element array
        // holding the new state.
        val.objparam(v=!v);

        SetColor();
        if (animate)
        {
            // When on, the target is rotated torotate degrees about Z; when off, it is reset to
            // zero.
            if (v)
                toanimate.localEulerAngles = Vector3.forward * torotate;
            else toanimate.localEulerAngles = Vector3.zero;
        }
    }

    public void SetColor()
    {
        if (useColors && im)
        {
            if (v) im.color = cenabled; else im.color = cdisabled;
        }
    }
}
