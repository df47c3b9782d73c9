/*
 * Copies the bound entry's value into the Slider every frame. The getter must return a boxed
 * float, because unboxing a boxed int or double to float fails.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using JsonFx.Serialization;

[RequireComponent(typeof(Slider))]
public class GGUI_Slider : GGUI {


    Slider slider;
    public override void Start()
    {
        base.Start();
        slider = GetComponent<Slider>();
    }

    void Update()
    {
        slider.value = (float)val.GetValue();
       
    }
}
