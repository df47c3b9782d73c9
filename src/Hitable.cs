/*
 * Base for damageable objects: Hit subtracts damage from HP and, the first time HP reaches zero or
 * below, sets Dead and calls the overridable OnDead; later hits are ignored.
 */
using UnityEngine;

public class Hitable : MonoBehaviour {
    public float HP = 100;
    public bool Dead;
    public virtual void Hit(float val)
    {
        if (Dead)
            return;
        HP -= val;
        if (HP <= 0)
        {
            Dead = true;
            OnDead();
        }

    }

    public virtual void OnDead()
    { }
}
