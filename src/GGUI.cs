/*
 * Base for GUI widgets bound to a GameGUI entry by key. Start looks up the entry once, so it must
 * already be registered by then or val stays null.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public abstract class GGUI : MonoBehaviour
{

    public string key;
    protected GameGUI.GUIVal val;
    public virtual void Start()
    {
        val = GameGUI.GetVal(key);
    }



}
