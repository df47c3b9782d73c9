/*
 * Shows a money amount as "$" followed by the number in a Text on the same object, optionally
 * loading it from PlayerPrefs at start.
 */
using UnityEngine;
using UnityEngine.UI;

public class Money : MonoBehaviour {

    static Money instance;
    Text text;
    public int money;
    public bool preload;

	// Use this for initialization
	void Start () {
        text = GetComponent<Text>();
        if(preload) {
            money = PlayerPrefs.GetInt("money", 0);
            RefreshMoney();
        }
        instance = this;
    }

    public void RefreshMoney() {
        if(text) {
            text.text = "$" + money;
        }
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// This changes and saves only the stored total; a shown amount updates only when a preloading
    /// Money component loads it again.
    /// </summary>
    public static void AddMoney(int money) {
        PlayerPrefs.SetInt("money", PlayerPrefs.GetInt("money", 0) + money);
        PlayerPrefs.Save();
    }
}
