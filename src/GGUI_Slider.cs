using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using JsonFx.Serialization;

[RequireComponent(typeof(Slider))]
public class GGUI_Slider : GGUI {


    Slider text;
    public override void Start()
    {
        base.Start();
        text = GetComponent<Slider>();
    }

    void Update()
    {
        // Polled every frame. The bound getter must return a boxed float.
        text.value = (float)val.GetValue();
       
    }
}
