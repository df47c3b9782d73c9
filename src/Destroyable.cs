/*
 * A Hitable that, when killed, either replaces itself with the destroyed prefab (copying parent,
 * position, rotation and scale) or, with no prefab, falls as a physics body of the given mass and
 * removes its object after six seconds.
 */
using UnityEngine;

public class Destroyable : Hitable {
    public GameObject destroyed;
    public int mass = 50;
	void Start () {
	
	}

    void Update()
    {

    }

    public override void OnDead()
    {
        base.OnDead();
        Destroyit();
    }

    public void Destroyit()
    {
        if (destroyed)
        {
            GameObject g = Instantiate(destroyed);
            g.transform.parent = transform.parent;
            g.transform.position = transform.position;
            g.transform.rotation = transform.rotation;
            g.transform.localScale = transform.localScale;
            Destroy(gameObject);
        }
        else
        {
            Rigidbody r = gameObject.AddComponent<Rigidbody>();
            r.mass = mass;
            Destroy(gameObject, 6);
            // With this component gone, nothing can call Destroyit on it again and add a second
            // Rigidbody during the six-second fall.
            Destroy(this);
        }
    }
}
