/*
 * Tints a car's paint material with a chosen color and passes that color down the car's hierarchy.
 * Start decides whether this component is the main paint, meaning no other CarPaint sits above it.
 * If so, it registers SetColor and SetColor2 under the "carcolor" and "carcolor2" GUI keys. Start
 * also picks which renderer material to tint. SetColor and SetColor2 run Start themselves if it
 * has not run yet and tint the local material. On the main paint they also save the color through
 * GameData and forward it to every child CarPaint.
 */
using UnityEngine;

public class CarPaint : MonoBehaviour {

    Material mat;
    bool initalized;
    bool mainpaint;

    public bool ikirenk;
    public bool changereflection = true;
    int color2;
    void OnEnable()
    {
    }
    void Start()
    {
        // This guard matters because SetColor can call Start before Unity does; without it the
        // keys would be registered and the material chosen twice.
        if (initalized)
            return;
        CarPaint paint;

        // With a parent, the search starts from the parent, so only components above this object
        // are found. At the root, the child search may return this same component, hence the
        // paint==this test.
        if (transform.parent != null)
            paint = transform.parent.GetComponentInParent<CarPaint>();
        else
            paint = GetComponentInChildren<CarPaint>();
        if (paint == null||paint==this)
        {
            Debug.Log(GetComponentInParent<CarPaint>().name);
            mainpaint = true;

            GameGUI.RegisterP("carcolor",SetColor);
            GameGUI.RegisterP("carcolor2", SetColor2);


        }
        // The first material is the default. With several materials, the last one whose name
        // contains "body" wins. If none does, the last one containing "paint" is used, and if
        // neither matches the first one stays.
        if (GetComponent<MeshRenderer>())
        {
            mat = GetComponent<MeshRenderer>().materials[0];

            if (GetComponent<MeshRenderer>().materials.Length > 1)
            {
                bool selected = false;
                foreach (Material mat in GetComponent<MeshRenderer>().materials)
                {
                    if (mat.name.ToLower().Contains("body"))
                    {
                        this.mat = mat;

                        selected = true;
                    }

                }
                if (!selected)
                {
                    foreach (Material mat in GetComponent<MeshRenderer>().materials)
                    {
                        if (mat.name.ToLower().Contains("paint"))
                        {
                            this.mat = mat;


                        }

                    }
                }
            }
        }

        initalized = true;

    }
    public void SetColor(params object[] parameters)
    {
        if (parameters.Length == 0)
            return;
        // The first argument must be a boxed Color; any further arguments are ignored.
        Color color = (Color)parameters[0]; 
        if (!initalized)
        {
            Start();
        }
        if (mat)
        {
            mat.color = color;


            if (changereflection)
            {
                // The reflection tint is the base color minus 0.2 per channel with no clamping,
                // e.g. (1, 0.5, 0.1) gives (0.8, 0.3, -0.1).
                mat.SetColor("_ReflectColor", new Color(color.r - 0.2f, color.g - 0.2f, color.b - 0.2f));
            }

        }

        if (mainpaint)
        {
            GameData.AddCarSpec("Color", color);

            // GetComponentsInChildren can include this component, so self is skipped. Children
            // found a CarPaint above them, so they are not main paints: they only tint themselves
            // and do not forward again.
            foreach (CarPaint paint in GetComponentsInChildren<CarPaint>())
            {
                if (paint != this)
                    paint.SetColor(color);

            }

        }

    }
    public void SetColor2(params object[] parameters)
    {
        if (parameters.Length == 0)
            return;
        Color color = (Color)parameters[0];
        if (!initalized)
        {
            Start();
        }
        // The second color only affects components with ikirenk set, and forwarding below is
        // filtered the same way.
        if (mat && ikirenk)
        {
            mat.SetColor("_Color2", color);
        }

        if (mainpaint)
        {
            GameData.AddCarSpec("Color2", color);

            foreach (CarPaint paint in GetComponentsInChildren<CarPaint>())
            {
                if (paint != this && paint.ikirenk)
                    paint.SetColor2(color);

            }

        }
    }
}
