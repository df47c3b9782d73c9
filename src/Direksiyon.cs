/*
 * On-screen steering wheel. Dragging around the wheel's screen center turns its RectTransform by
 * the change in pointer angle, clamped to plus or minus maxRot degrees. The angle is written to
 * the Horizontal axis as -wheelrot/maxRot. After release, Update eases the angle back toward zero
 * and keeps the axis in step. With the accelerometer preference on, Start hides the wheel, or its
 * parent when that parent is named "steering".
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
public class Direksiyon : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler {
    RectTransform recti;
    Vector2 normalekranpos;
    public float maxRot = 400f;
    CanvasScaler c;
    bool dokundumu;
    Vector2 ldown;
    float deltarot;
    public float wheelrot;
    void Start()
    {
        if (PlayerPrefs.GetInt("accelerometer") == 1)
        {

            if (transform.parent.name.ToLower().Equals("steering"))
            {
                transform.parent.gameObject.SetActive(false); 
            }
            else
                gameObject.SetActive(false);
           

        }
        recti = gameObject.GetComponent<RectTransform>();
        // The center is captured once here, so moving the wheel afterwards does not update it.
        normalekranpos = transform.position;

    }

    void Update()
    {
        if (!dokundumu)
        {
           
            float curr = wheelrot;
            // Each frame removes about 5*deltaTime of the remaining angle, e.g. roughly 12.5% per
            // frame at 40 fps.
            wheelrot = Mathf.Lerp(wheelrot, 0, Time.deltaTime * 5);
            if (curr != wheelrot)
            {
                recti.eulerAngles = new Vector3(0, 0, wheelrot);
                // The axis sign is opposite to the angle, e.g. wheelrot 200 with maxRot 400 gives
                // -0.5.
                CrossInput.SetAxis("Horizontal", -wheelrot / maxRot);
            }
        }


    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        dokundumu = true;
        // Starting pointer angle in degrees around the center; each drag step is measured from
        // this value.
        deltarot = Mathf.Atan2(eventData.position.y - normalekranpos.y, eventData.position.x - normalekranpos.x) * Mathf.Rad2Deg;
        ldown = eventData.position;
    }
    public void OnDrag(PointerEventData eventData)
    {
        dokundumu = true;


        float rot = Mathf.Atan2(eventData.position.y - normalekranpos.y, eventData.position.x - normalekranpos.x) * Mathf.Rad2Deg;
        // Atan2 wraps at plus or minus 180, so crossing the left side jumps by about 360. Steps of
        // 150 or more are dropped to avoid a sudden spin, e.g. going from 170 to -170 gives -340
        // and is ignored.
        if (Mathf.Abs(rot - deltarot) < 150)
            wheelrot += rot - deltarot;
        if (wheelrot > maxRot)
        {
            wheelrot = maxRot;
        }
        else if (wheelrot < -maxRot)
        {
            wheelrot = -maxRot;
        }
        // The reference angle is updated even when a step was dropped, so the next step is
        // measured from the new position.
        deltarot = rot;
        recti.eulerAngles = new Vector3(0, 0, wheelrot);
        ldown = eventData.position;
        CrossInput.SetAxis("Horizontal", -wheelrot / maxRot);
    }
    public void OnEndDrag(PointerEventData eventData)
    {
        dokundumu = false;
    }
}
