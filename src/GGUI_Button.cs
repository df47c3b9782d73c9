/*
 * Invokes the bound entry's parameter delegate on click. The handler receives a null argument
 * array rather than an empty one.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using JsonFx.Serialization;

public class GGUI_Button : GGUI,IPointerClickHandler {



	public void OnPointerClick(PointerEventData eventData)
    {
        val.objparam(null);
    }
}
