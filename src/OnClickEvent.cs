/*
 * Raises the sendit event when this UI element is clicked. At least one subscriber must be
 * attached before the first click.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class OnClickEvent : MonoBehaviour,IPointerClickHandler {
   
    

    public delegate void sendme();
    public event sendme sendit; 
    void Start() {
    
    }
    public void OnPointerClick(PointerEventData eventData)
    {
        sendit();
    }
    void Update() {
        
    }

   
}
