/*
 * Once a second, shows the first child only while the player is within mindistance of this object
 * and hides it otherwise. Each pass waits one second before measuring and then starts the next
 * pass, so the first check comes one second after Start.
 */
using UnityEngine;
using System.Collections;

public class CheckDistance : MonoBehaviour {
    public int mindistance = 150;
    // Use this for initialization
    void Start () {
        StartCoroutine(check());
    }

    IEnumerator check()
    {
        yield return new WaitForSeconds(1);
        float distance = Vector3.Distance(GameManager.GetPlayer().transform.position, transform.position);
        if (distance < mindistance)
        {
            transform.GetChild(0).gameObject.SetActive(true);
        }
        else
        {
            transform.GetChild(0).gameObject.SetActive(false);
        }
        StartCoroutine(check());
    }
}
