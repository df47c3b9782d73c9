/*
 * Fires one copy of the projectile from this object toward the target, or straight ahead if there
 * is none. If the copy has a Rigidbody it moves at speed along that aim, and if it has a
 * GenericBullet it gets the first raycast hit along the aim.
 */
using UnityEngine;

public class Weapon : MonoBehaviour
{
    public GameObject projectile;
    public float speed = 50;
    public GameObject target;

    public void Fire()
    {
        if (!projectile)
            return;
        Vector3 aim = target ? (target.transform.position - transform.position).normalized : transform.forward;
        GameObject copy = Instantiate(projectile, transform.position, Quaternion.LookRotation(aim)) as GameObject;
        if (copy.GetComponent<Rigidbody>())
            copy.GetComponent<Rigidbody>().velocity = aim * speed;
        RaycastHit hit;
        if (copy.GetComponent<GenericBullet>() && Physics.Raycast(transform.position, aim, out hit))
            copy.GetComponent<GenericBullet>().target = hit;
    }
}
