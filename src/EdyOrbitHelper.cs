/*
 * Turns drags on this UI area into the "Mouse X" and "Mouse Y" CrossInput axes. Drag movement
 * accumulates into valx and valy, scaled by screen width. LateUpdate publishes the values and then
 * decays them, so the motion eases out after the finger stops. The static rotate flag is true
 * while a drag is in progress.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class EdyOrbitHelper : MonoBehaviour,  IBeginDragHandler, IDragHandler, IEndDragHandler
{
    public static bool rotate;
    string xaxis = "Mouse X";
    float valx, valy;
    string yaxis = "Mouse Y";
    bool shoulddrag;
    Vector2 down;
    float scale = 1f;
    void Start()
    {
        // A 1280-pixel-wide screen gives 0.03 per pixel and a 640-pixel one gives 0.06, so equal
        // fractions of the screen produce equal input.
        scale = ( 1280f/ Screen.width)*0.03f;
    }
    void LateUpdate()
    {
        // The values are published before the decay, so this frame's drag is seen in full.
        CrossInput.SetAxis(xaxis, valx);
        CrossInput.SetAxis(yaxis, valy);

        // About 11*deltaTime of the remaining value is removed per frame, e.g. roughly 27.5% at 40
        // fps.
        valx = Mathf.Lerp(valx, 0, Time.deltaTime *11);
        valy = Mathf.Lerp(valy, 0, Time.deltaTime * 11);
    }
    public void OnBeginDrag(PointerEventData eventData)
    {


        down = eventData.position;
        shoulddrag = true;

        rotate = true;
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (shoulddrag)
        {

            valx += (eventData.position.x - down.x) * scale;
            valy += (eventData.position.y - down.y) * scale;
            // Storing the position means each event adds only its own movement since the previous
            // event.
            down = eventData.position;
        }




    }
    public void OnEndDrag(PointerEventData eventData)
    {
        rotate = false;
    }
}
