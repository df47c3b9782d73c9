/*
 * Writes the bound entry's getter result as text every frame via ToString, so the getter must not
 * return null.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using JsonFx.Serialization;

[RequireComponent(typeof(Text))]
public class GGUI_Text : GGUI {


    Text text;
    public override void Start()
    {
        base.Start();
        text =  GetComponent<Text>();
    }

    void Update()
    {
        text.text = val.GetValue().ToString();
    }
}
