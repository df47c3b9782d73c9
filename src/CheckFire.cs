/*
 * Every half second, kills every Hitable found on layer 11 inside a 3 by 3 by 10 box that sits 5
 * units ahead of this transform and is aligned with it. The first sweep runs at once on Start.
 */
using UnityEngine;
using System.Collections;

public class CheckFire : MonoBehaviour {
    Vector3 size = new Vector3(3, 3, 10);
    int zombiemask = 1 << 11;
    // Use this for initialization
    void Start () {
        StartCoroutine(CheckCollisions());
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    IEnumerator CheckCollisions()
    {
        // OverlapBox takes half extents, hence size*0.5; with the 5-unit offset, the box runs from
        // this position to 10 units ahead.
        Collider[] cols = Physics.OverlapBox(transform.position+transform.forward*5, size*0.5f, transform.rotation, zombiemask);
        foreach (Collider c in cols)
        {
            if (c.GetComponentInParent<Hitable>())
            {
                // Calls OnDead directly rather than Hit, so HP is not reduced and Dead is not
                // checked, and the same object can be hit again on later sweeps.
                c.GetComponentInParent<Hitable>().OnDead();
            }
        }
        yield return new WaitForSeconds(0.5f);
        StartCoroutine(CheckCollisions());
    }
}
