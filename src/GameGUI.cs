/*
 * Static registry that links string keys to getter delegates and parameterized action delegates,
 * so widgets and game code can reach each other without direct references. Register sets the
 * getter, RegisterP replaces the action, and RegisterPAdd chains another action onto the existing
 * one. Call does nothing for an unknown key, and Get returns null for one. GameManager clears the
 * registry in Awake and before reloading, so entries from earlier scenes do not carry over.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameGUI : MonoBehaviour {

    public static Dictionary<string, GUIVal> values = new Dictionary<string, GUIVal>();


    public static void Register(string key, GUIVal.val val)
    {
     
        
        // An existing entry keeps its action; only its getter is replaced.
        if (values.ContainsKey(key))
        {
            values[key].SetObj(val);

        }
        else
        {
            values.Add(key, new GUIVal(val));
        }
    }
    public static void RegisterP(string key, GUIVal.valwithparam val)
    {
        
        if (values.ContainsKey(key))
        {

            // The previous action is replaced, so the last registrant wins, e.g. a second main
            // CarPaint takes over "carcolor".
            values[key].objparam = val;
            Debug.Log("Already " + key);

        }
        else
        {
            values.Add(key, new GUIVal(val));
              }
    }
    public static void RegisterPAdd(string key, GUIVal.valwithparam val)
    {

        if (values.ContainsKey(key))
        {

            // This builds a multicast delegate, so every chained handler runs in order on Call. If
            // the action was null, += simply sets it.
            values[key].objparam += val;
          

        }
        else
        {
            values.Add(key, new GUIVal(val));
        }
    }


    public static void Call(string key, params object[] param)
    {
        if (values.ContainsKey(key))
        {
            // The whole argument array is passed through, e.g. Call("carcolor", c) gives SetColor
            // the parameters [c].
            values[key].objparam(param);
        }
    }



    public static object Get(string key)
    {
        if (values.ContainsKey(key))
        {
            return values[key].obj();
        }

        return null;
    }
    public static GUIVal GetVal(string key)
    {
        if (values.ContainsKey(key))
        {
            return values[key];
        }
        return null;
    }
    /// <summary>
    /// Entry holding the getter obj and the action objparam; either may be null depending on which
    /// register method created it.
    /// </summary>
    public class GUIVal
    {
        public val obj;
        public valwithparam objparam;
        public GUIVal(val v)
        {
            obj = v;
        }
        public GUIVal(valwithparam v)
        {
            objparam = v;
        }

        public void SetObj(val obj)
        {
            this.obj = obj;
        }
        public object GetValue()
        {
            if (obj == null)
                return null;
            return obj();
        }
        public delegate object val();
        public delegate void valwithparam(params object[] v);
    }
}
