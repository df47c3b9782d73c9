/*
 * Turns each click into a toggle. It reads the current held state, then sets the button down if it
 * was up and up if it was down. GetButton therefore stays true between clicks, and GetButtonDown
 * fires once after switching on.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class CrossSwitch : MonoBehaviour, IPointerClickHandler {

    public string button;
    public void OnPointerClick(PointerEventData eventData)
    {
        bool down = !CrossInput.GetButton(button);
        if (down)
        {
            CrossInput.SetButtonDown(button);


        }
        else
        {

            CrossInput.SetButtonUp(button);

        }
    }
}
