/*
 * Fills a panel with one entry per configured app by cloning the first child as a template and
 * then destroying the template. With no apps configured, it destroys the parent object instead.
 * Each clone gets an apppanelhelper that opens the app's store page when clicked.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class apppanel : MonoBehaviour
{

  [System.Serializable]
  public struct app
  {
    public string appname;
    public Sprite tex;
    public string packagename;
  }

  public app[] apps;

  void Start()
  {
    if (apps.Length == 0)
    {
      // The parent is destroyed, not just this object, so the whole panel goes away.
      Destroy(transform.parent.gameObject);
      return;
    }
    Transform source = transform.GetChild(0);
    foreach (app a in apps)
    {
      GameObject s = Instantiate(source.gameObject) as GameObject;
      s.transform.position = source.position;
      // Re-parenting keeps the world position copied on the line above.
      s.transform.parent = source.parent;
      s.transform.localScale = source.localScale;
      s.GetComponentInChildren<Image>().sprite = a.tex;
      s.GetComponentInChildren<Text>().text = a.appname;
      s.AddComponent<apppanelhelper>().packagename = a.packagename;
    }
    Destroy(source.gameObject);
  }
}

public class apppanelhelper : MonoBehaviour, IPointerClickHandler
{
  public string packagename;

  public void OnPointerClick(PointerEventData eventData)
  {
    // Only the product name is URL-escaped; the package name is inserted as is.
    Application.OpenURL("market://details?id=" + packagename + "&referrer=utm_source%3Dcik" + WWW.EscapeURL(Application.productName) + "%26utm_medium%3Dproduct_listing%26utm_term%3D%26utm_content%3D%26utm_campaign%3D");
  }

}
