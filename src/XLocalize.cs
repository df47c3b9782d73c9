/*
 * On Awake, replaces a UI element's content with a localized version looked up through
 * XLocalization.Get. A Text gets the looked-up string with Ek appended, or prepended when the
 * system language is Arabic. An Image or RawImage gets an asset loaded from Resources at the
 * looked-up FilePath followed by the value looked up for Key. Text is checked first, then Image,
 * then RawImage.
 */
using UnityEngine;
using UnityEngine.UI;

public class XLocalize : MonoBehaviour {

  public string Key;
  public string Ek;
  [HideInInspector]
  public string filePath;

  void Awake ()
  {
    LoadKey ();

  }

  // Use this for initialization
  void Start ()
  {

  }

  public void LoadKey ()
  {
    if (GetComponent<Text> () != null) {
      // An empty Key uses the Text's current content as the lookup key, and a null result leaves
      // the text unchanged.
      string textOfLocaliz = XLocalization.Get (gameObject, Key == string.Empty ? GetComponent<Text> ().text : Key);
      if (textOfLocaliz != null) {
        GetComponent<Text> ().text = textOfLocaliz;
        if (Application.systemLanguage == SystemLanguage.Arabic)
          GetComponent<Text> ().text = Ek + textOfLocaliz;
        else
          GetComponent<Text> ().text = textOfLocaliz + Ek;

      }

    } else if (GetComponent<Image> () != null) {
      filePath = XLocalization.Get (gameObject, "FilePath");
      Sprite spTemp =
                Resources.Load<Sprite> (filePath + XLocalization.Get (gameObject, Key));
      GetComponent<Image> ().sprite = spTemp;
    } else if (GetComponent<RawImage> () != null) {
      filePath = XLocalization.Get (gameObject, "FilePath");
      Texture spTemp =
                Resources.Load<Texture> (filePath + XLocalization.Get (gameObject, Key));
      GetComponent<RawImage> ().texture = spTemp;
    }
  }
}
