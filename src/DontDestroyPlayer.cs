/*
 * On click, keeps the current player alive through the next scene load and attaches
 * DestroyOnLevel. Its level field is left at 0, so the player is destroyed when scene index 0
 * loads.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class DontDestroyPlayer : MonoBehaviour, IPointerClickHandler {

    public void OnPointerClick(PointerEventData eventData)
    {
        if (GameManager.GetPlayer())
        {
            GameManager.GetPlayer().AddComponent<DestroyOnLevel>();
            DontDestroyOnLoad(GameManager.GetPlayer());
        }
    }
}
