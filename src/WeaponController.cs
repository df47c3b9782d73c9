/*
 * Lets number keys choose one weapon and left click fire it. Select activates only the chosen
 * weapon's object and deactivates the others, and Start selects the first weapon.
 */
using UnityEngine;

public class WeaponController : MonoBehaviour
{
    public Weapon[] weapons;
    int index;

    void Start()
    {
        Select(0);
    }

    void Update()
    {
        // KeyCode.Alpha1 + i maps i = 0 to key 1 and i = 8 to key 9, so at most nine weapons can
        // be picked.
        for (int i = 0; i < weapons.Length && i < 9; i++)
        {
            if (Input.GetKeyDown(KeyCode.Alpha1 + i))
                Select(i);
        }
        if (Input.GetMouseButtonDown(0) && index < weapons.Length)
            weapons[index].Fire();
    }

    void Select(int i)
    {
        index = i;
        for (int j = 0; j < weapons.Length; j++)
            weapons[j].gameObject.SetActive(j == i);
    }

    public int GetIndex()
    {
        return index;
    }
}
