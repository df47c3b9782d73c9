/*
 * On-screen touch area that drives a named CrossInput axis. It writes defaulval at start and on
 * release, and writes val while the pointer is held down.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class CrossAxis : MonoBehaviour, IPointerDownHandler, IPointerUpHandler {
    public string axis;
    bool down;
    bool first;
    public float val;
    public float defaulval;

    public void Start()
    {
        // Seeding the axis here lets readers see the resting value before the first touch.
        CrossInput.SetAxis(axis, defaulval);
    }
    public void OnPointerDown(PointerEventData eventData)
    {
        down = true;
        first = true;

        CrossInput.SetAxis(axis, val);
    }


    public void OnPointerUp(PointerEventData eventData)
    {
        down = false;
        CrossInput.SetAxis(axis, defaulval);
    }
}
