/*
 * When clicked, sends the color of this object's Image, captured once at start, to GameGUI.Call
 * under TargetKey; later changes to the Image color are not sent.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class PaintButton : MonoBehaviour, IPointerClickHandler
{
    public string TargetKey;

    Color currcolor;

    public void OnPointerClick(PointerEventData eventData) {
        GameGUI.Call(TargetKey, currcolor);
        
    }

    // Use this for initialization
    void Start () {
        currcolor = GetComponent<Image>().color;
    }
}
