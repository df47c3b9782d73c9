/*
 * One-time tutorial that steps through the guide entries. For each entry it moves highlight onto
 * the target, brings the target to the front and shows the entry's text. Click entries advance
 * when their image is clicked; other entries advance only when nextguide is called again. A
 * PlayerPrefs flag, set after the first step, hides the tutorial on later runs.
 */
using UnityEngine;
using UnityEngine.UI;

//help guide script
public class UIHelpGuide : MonoBehaviour {
	public Transform highlight;
	public Button btn;
	public Text txt;
	public guider[] guide;
	[System.Serializable]
	public struct guider{
		public bool click;
		public Image image;
		public bool btnenable;
		public Transform transform;
		public string text;
	}
	private int curr = -1;
	// Use this for initialization
	void Start () {
		if(PlayerPrefs.GetInt("conrolhelp") == 1) {
			gameObject.SetActive (false);
		return;
	}
	nextguide ();
	PlayerPrefs.SetInt("conrolhelp", 1);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void nextguide(){
		curr++;
		// Past the last entry the call does nothing, so the final panel stays up.
		if (curr >= guide.Length) {
			return;
		}
		guider gui = guide [curr];
		btn.gameObject.SetActive (gui.btnenable);
		txt.text = gui.text;
		if (gui.click) {
			highlight.position = gui.image.transform.position;
			// The original sibling index is kept so the image can return to its place after the
			// click.
			int def = gui.image.transform.GetSiblingIndex();
			gui.image.transform.SetAsLastSibling();
			// The handler puts the image back in order, advances the guide and removes itself, so
			// later clicks do not advance again.
			gui.image.gameObject.AddComponent<OnClickEvent>().sendit += new OnClickEvent.sendme(()=>{
				gui.image.transform.SetSiblingIndex(def);
				nextguide();
				Destroy(gui.image.gameObject.GetComponent<OnClickEvent>());
			});
		} else {
			highlight.position = gui.transform.position;
			int def = gui.transform.GetSiblingIndex();
			gui.transform.gameObject.SetActive(true);
			gui.transform.SetAsLastSibling();
		}
	}
}
