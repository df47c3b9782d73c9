/*
 * Passes pointer press and release on this UI element to CrossInput under the button name.
 * GetButton is therefore true while held, and GetButtonDown reports the press on the following
 * frame.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class CrossButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler {

    public string button;
    public void OnPointerDown(PointerEventData eventData)
    {


        CrossInput.SetButtonDown(button);
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        CrossInput.SetButtonUp(button);
    }
}
