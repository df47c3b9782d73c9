/*
 * Records the level group and index of a clicked button in LevelSelector's static fields;
 * LevelManager later uses the tag as a prefix for the unlock key.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class LevelTag : MonoBehaviour , IPointerClickHandler{

    public string lvltag;
    public int levelindex;
    public void OnPointerClick(PointerEventData eventData) {
        LevelSelector.lvltag = lvltag;
        LevelSelector.lvlindex = levelindex;
    }
}
