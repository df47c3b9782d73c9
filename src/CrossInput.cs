/*
 * Static store of virtual axes and buttons, keyed by name, written by on-screen controls and read
 * by game code. A name not yet known is added on first read with a neutral value (0, or not down),
 * so reads never fail on a missing key. The component keeps itself across scene loads and zeroes
 * all axes after each load. GameManager clears both dictionaries in its Awake.
 */
using UnityEngine;
using System.Collections.Generic;

public class CrossInput : MonoBehaviour
{

    public static CrossInput instance = null;

    public static float vertical
    {
        get { return GetAxis("Vertical"); }
    }

    public static float horizontal
    {
        get { return GetAxis("Horizontal"); }
    }

    public static Dictionary<string, float> axis = new Dictionary<string, float>();

    public static Dictionary<string, Button> button = new Dictionary<string, Button>();

    void Start()
    {
        // Staying alive across loads is what lets OnLevelWasLoaded reset the axes in the next
        // scene.
        DontDestroyOnLoad(this);
    }

    public void OnLevelWasLoaded(int level)
    {
        // The keys are copied first because writing to the dictionary while enumerating its Keys
        // would break the enumeration. Buttons are not reset here.
        foreach (string val in new List<string>(axis.Keys))
        {
            axis[val] = 0;
        }
    }

    public static void SetAxis(string v, float value)
    {
        if (!axis.ContainsKey(v))
        {

            axis.Add(v, value);
        }
        else
        {
            axis[v] = value;
        }


    }
    public static float GetAxis(string v)
    {
        if (!axis.ContainsKey(v))
        {
            axis.Add(v, 0);
        }


        return axis[v];
    }

    /// <summary>
    /// The frame of the press is recorded so GetButtonDown can compare against it.
    /// </summary>
    public static void SetButtonDown(string v)
    {
        if (!button.ContainsKey(v))
        {
            Button b = new Button();
            b.down = true;
            b.frame = Time.frameCount;
            button.Add(v, b);
        }
        else
        {
            button[v].frame = Time.frameCount;
            button[v].down = true;
        }
    }
    public static void SetButtonUp(string v)
    {
        if (!button.ContainsKey(v))
        {
            Button b = new Button();
            b.down = false;
            button.Add(v, b);
        }
        else
        {
            button[v].down = false;
        }
    }

    public static bool GetButton(string v)
    {
        if (!button.ContainsKey(v))
        {

            Button b = new Button();
            b.down = false;
            button.Add(v, b);
            return false;
        }
        else
            return button[v].down;
    }
    public static bool GetButtonDown(string v)
    {
        if (!button.ContainsKey(v))
        {

            Button b = new Button();
            b.down = false;
            button.Add(v, b);
            return false;
        }
        else

            return button[v].frame - Time.frameCount == -1;
    }

    /// <summary>
    /// Per-name button state: the frame of the last press and whether the button is held.
    /// </summary>
    public class Button
    {
        public int frame;
        public bool down;
    }

}
