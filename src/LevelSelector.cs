/*
 * Level menu logic. Start scrolls the parent scroll view to its (1,1) end, and LoadLevel stores
 * the chosen level in GameManager and loads the scene lvlindex build positions after the current
 * one.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelSelector : MonoBehaviour {

	void Start () {
        if (transform.parent.GetComponent<UnityEngine.UI.ScrollRect>())
            transform.parent.GetComponent<UnityEngine.UI.ScrollRect>().normalizedPosition = Vector3.one;
    }
	public void LoadLevel (int level) {
        GameManager.level=level;
        print("Loading level " + level);
        // e.g. from build index 2 with lvlindex 1, this loads scene 3.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + lvlindex);
    }
    public static string lvltag=string.Empty;
    public static int lvlindex = 1;
    [Range(1,50)]
    public int levelcount;
}
