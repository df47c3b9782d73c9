/*
 * Fires the child Weapon components in turn on the "firefuze" GUI message and keeps a target for
 * them. While no target is held, each physics step casts an 800-unit ray forward against the "Bot"
 * layer; the first hit becomes the target, and setting it passes it to the weapons. OnGUI draws a
 * lock marker over the target and drops it once it is behind the object or off screen, so the ray
 * search resumes.
 */
using UnityEngine;
using System.Collections;

public class FuzeController : MonoBehaviour
{
    Weapon[] weapones;
    int currfuze;

    public Texture lockedTexture;

    Transform _target;
    Transform target
    {

        get
        {
            return _target;
        }
        // The new target is pushed to every remaining weapon; a null value is not pushed, so the
        // weapons keep their last target.
        set
        {
            _target = value;
            foreach (var w in weapones)
            {
                if (w && _target)
                    w.target = _target.gameObject;
            }
        }
    }

    RaycastHit hit;
    int layermask;
    void Awake()
    {
        weapones = gameObject.GetComponentsInChildren<Weapon>();
        GameGUI.RegisterP("firefuze", Fire);
        layermask = 1 <<LayerMask.NameToLayer("Bot");
    }
    void FixedUpdate()
    {
        if (!target)
        {
            if (Physics.Raycast(transform.position, transform.forward, out hit, 800, layermask))
            {
                target = hit.transform;
            }
        }
    }

    void OnGUI()
    {
        if (target && lockedTexture)
        {
            // A positive dot product means the target is in front; the projection of points behind
            // the camera would be misleading.
            if (Vector3.Dot(transform.forward, target.transform.position - transform.position) > 0)
            {
                Vector3 screenPoint = Camera.main.WorldToScreenPoint(target.transform.position);
                Rect screen = new Rect(0, 0, Screen.width, Screen.height);
                if (screen.Contains(screenPoint))
                {
                    float max = 1000;
                    float currdis = Vector3.Distance(transform.position, target.transform.position);
                    if (currdis > max)
                        currdis = max;
                    // Marker scale runs from 0.1 at 1000 units or more up to 0.55 at zero
                    // distance; e.g. 500 units gives 0.25*0.9+0.1 = 0.325.
                    float size = (max - currdis) / (max * 2) * 0.9f + 0.1f;
                    // GUI y grows downward while screen-point y grows upward, hence Screen.height
                    // minus y; the rect is centred on the point.
                    GUI.DrawTexture(new Rect(screenPoint.x - lockedTexture.width * size / 2, Screen.height - screenPoint.y - lockedTexture.height * size / 2, lockedTexture.width * size, lockedTexture.height * size), lockedTexture);
                }
                else
                    target = null;
            }
            else
                target = null;
        }
    }
    public void Fire(object[] o)
    {
        // Wraps the index to 0 past the end, and rescans the children and retries when the slot
        // holds a destroyed weapon; an empty list returns without firing.
        while (true)
        {
            if (weapones.Length == 0)
                return;
            if (weapones.Length <= currfuze)
                currfuze = 0;
            if (weapones[currfuze] != null)
                break;
            weapones = gameObject.GetComponentsInChildren<Weapon>();
        }
        weapones[currfuze].Fire();
        // Advancing after each shot cycles through the weapons in order.
        currfuze++;
    }

    IEnumerator CheckTarget()
    {
        yield return new WaitForSeconds(0.3f);
        foreach (Weapon a in weapones)
        {

        }
        StartCoroutine(CheckTarget());


    }


}
