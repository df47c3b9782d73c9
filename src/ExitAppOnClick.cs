/*
 * Quits the application when this UI element is clicked; in the editor, Application.Quit has no
 * effect.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ExitAppOnClick : MonoBehaviour, IPointerClickHandler {

	public void OnPointerClick(PointerEventData eventData)
    {
        Application.Quit();
    }
}
