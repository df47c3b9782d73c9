using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class QU_Text : QuestUI {

    Text t;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
