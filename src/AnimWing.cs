/*
 * Receives animation events that switch the parent vehicle between driving and flying, eases trans
 * back to local yaw 0 after a switch to ground mode, and plays named clips. SetWings drives an
 * Aircraft parent and resetkanat a HeliCar parent; the latter also starts a one-second yaw reset
 * that LateUpdate carries out.
 */
using UnityEngine;
using System.Reflection;

public class AnimWing : MonoBehaviour
{
    public Transform trans;
    [System.Reflection.ObfuscationAttribute(Exclude = true)]
    public void SetWings(int val)
    {
        if (val == 1)
            GetComponentInParent<Aircraft>().EnableAircraft();
        else
            GetComponentInParent<Aircraft>().DisableAirCraft();
    }
    [System.Reflection.ObfuscationAttribute(Exclude = true)]
    public void resetkanat(int val)
    {
        print("reset " + val);
        if (val == 1)
        {
            GetComponentInParent<HeliCar>().SetFly(true);
        }
        else
        {
            GetComponentInParent<HeliCar>().SetFly(false);
            resetrotation = true;
            // Gives LateUpdate one second of easing before it stops.
            time = 1;
        }
    }
    float time = 1;
    bool resetrotation;
    Vector3 tmp;
    public void LateUpdate()
    {
        if (resetrotation)
        {
            tmp = trans.localEulerAngles;
            // Lerp with factor deltaTime*5 covers about a twelfth of the remaining angle per frame
            // at 60 fps; it is not angle-aware, so a yaw of 350 eases down through 180 instead of
            // wrapping to 0.
            tmp.y = Mathf.Lerp(tmp.y, 0, Time.deltaTime*5);
            trans.localEulerAngles = tmp;
            time -= Time.deltaTime;
            if (time < 0)
                resetrotation = false;
        }
    }
    [System.Serializable]
    public struct clip
    {
        public string name;
        public AudioClip c;
    }
    public clip[] clips;
    public void PlayAudio(string audio)
    {
        // Every clip whose name matches is played, so duplicate names play together and no match
        // plays nothing.
        foreach (clip c in clips)
        {
            if (c.name == audio)
            {
                AssetManager.PlayClip(c.c, transform.position);
            }
        }
    }
}
