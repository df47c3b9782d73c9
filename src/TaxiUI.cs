using UnityEngine;
using UnityEngine.UI;

public class TaxiUI : MonoBehaviour {

    public Text stex;
    public Text etex;
    public Text money;

	// Use this for initialization
	void Start () {
	
	}

    // Update is called once per frame
    void Update () {
	
	}
}
