/*
 * Destroys its GameObject when the scene with the matching build index finishes loading.
 * DontDestroyPlayer relies on this together with DontDestroyOnLoad.
 */
using UnityEngine;

public class DestroyOnLevel : MonoBehaviour {

    public int level;

    void OnLevelWasLoaded(int level)
    {
        if (level == this.level)
        {
            Destroy(gameObject);
        }
    }
}
