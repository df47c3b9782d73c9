/*
 * Level button. Unless standalone, it is clickable only when the saved key lvltag+"lvl"+level
 * holds 1, with level 1 always open, and a click loads the level through selector. Standalone
 * buttons skip the check and only set GameManager.level.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class LevelSelectorHelper : MonoBehaviour, IPointerClickHandler {

   public LevelSelector selector;
    public int level;
	bool inter = true;
    public bool standalone;
	void Start () {
        if (!standalone) {
            // e.g. with an empty lvltag and level 3, reads key "lvl3"; a missing key yields -1, so
            // the button stays locked.
            inter = PlayerPrefs.GetInt(LevelSelector.lvltag + "lvl" + level, -1) == 1;
            inter |= level==1;
            GetComponent<UnityEngine.UI.Button> ().interactable = inter;
        }
	}
   public void OnPointerClick(PointerEventData eventData)
    {
        if (standalone)
            GameManager.level = level;
        else if (inter && selector)
        {
            selector.LoadLevel(level);
        }
    }
}
