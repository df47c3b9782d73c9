/*
 * Keeps a static registry that maps keys to NavigationObject pages, along with the page currently
 * shown. Start rebuilds the registry from all loaded NavigationObjects, including inactive ones,
 * and starts on the page keyed "Main".
 */
using UnityEngine;
using System.Collections.Generic;

public class NavigationManager : MonoBehaviour {

    public static NavigationObject current;

    static Dictionary<string, NavigationObject> vals = new Dictionary<string, NavigationObject>();

    public static void Set(string key, NavigationObject obj) {
        if(key==null)
            return;
        if(!vals.ContainsKey(key)) {
            vals[key] = obj;
        }
        else {
            // A repeated key replaces the earlier page, so the last one registered wins.
            vals[key] = obj;
        }
    }

    public static NavigationObject Get(string key) {
        if(vals.ContainsKey(key)) {
            return vals[key];
        }
        return null;
    }

    public static void SetActive(string key, bool val) {
        var o = Get(key);
        if(o) {
            o.gameObject.SetActive(val);
            o.Animate();
        }
    }

    bool init = false;
    public void Start() {
        vals.Clear();
        var s = Resources.FindObjectsOfTypeAll(typeof(NavigationObject));
        foreach(var item in s) {
            var o = item as NavigationObject;
            // Objects with any hide flags set are left out of the registry.
            if(o.hideFlags == 0) {
                Set(o.key, o);
            }
        }
        current = Get("Main");
        init = false;
    }
}
