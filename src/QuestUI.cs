/*
 * Shows a level's quest entries by turning on and filling UI objects that are matched by key.
 * Awake indexes the items and hides them all. setitems then shows only the entries whose keys
 * appear in the level's quests. The set context menu fills the item list from the child objects
 * and finds each item's Text and Image.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class QuestUI : MonoBehaviour {

    [System.Serializable]
    public struct uiitem {
        public string key;
        public GameObject obj;
        [HideInInspector]
        public Text text;
        [HideInInspector]
        public Image image;
    }

    public uiitem[] items;
    Dictionary<string, uiitem> dic = new Dictionary<string, uiitem>();

    void Awake() {
        foreach(var item in items) {
            // Dictionary.Add throws on a repeated key, so every item key must be unique.
            dic.Add(item.key, item);
            item.obj.SetActive(false);
        }
    }

	// Use this for initialization
	void Start () {
        Debug.Log("questui");
    }
    void OnDisable() {
    }
	// Update is called once per frame
	void Update () {
	
	}

    [ContextMenu("oto set")]
    public void set() {
        if(items.Length == 0) {
            // Only an empty list is rebuilt, with one item per child keyed by the child's name.
            items = new uiitem[transform.childCount];
            for(int i = 0; i < items.Length; i++) {
                items[i] = new uiitem();
                items[i].obj = transform.GetChild(i).gameObject;
                items[i].key = items[i].obj.name;
            }
        }


        for(int i = 0; i < items.Length; i++) {
            var item = items[i];
            if(!item.obj)
                continue;
            if(!item.text)
                item.text = item.obj.GetComponentInChildren<Text>();
            if(!item.image)
                item.image = item.obj.GetComponentInChildren<Image>();
            // uiitem is a struct, so the changed copy must be stored back into the array.
            items[i] = item;
        }
    }

    public void setitems(LevelManager.TQuest[] q) {
        foreach(var task in q) {
            if(dic.ContainsKey(task.key)) {
                // This relies on text found earlier by set, since Awake does not look it up;
                // format "Find {0}x" with count 1 shows "Find 1x".
                dic[task.key].text.text = string.Format(task.format, task.count);
                dic[task.key].obj.SetActive(true);
            }
        }
    }
}
