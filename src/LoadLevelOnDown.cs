/*
 * Loads a scene when clicked. It first computes the build index and stores gamelevel for the next
 * scene's LevelManager, then switches after one frame and an optional delay.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class LoadLevelOnDown : MonoBehaviour , IPointerClickHandler
{
    public int gamelevel = -1;
    public bool nextlevel;
    public int level;
    bool shouldload;
    bool loading;
    public bool levelbutton;
    public bool additive;
    public float delay;
    public void OnPointerClick(PointerEventData eventData) {
        Debug.Log("loading");
        if(!loading) {
            if(nextlevel) {
                level = SceneManager.GetActiveScene().buildIndex + 1;
            }
            // The adjustments stack in order; for example, level 2 on a button that is the fourth
            // sibling (index 3) becomes 5.
            if(levelbutton) {
                level = level + transform.GetSiblingIndex();
            }
            if(additive) {
                level = SceneManager.GetActiveScene().buildIndex + level;
            }
            GameManager.level = gamelevel;
            // The coroutine runs on a MonoBehaviour on the root object rather than on this one,
            // and the loading flag ignores further clicks.
            this.transform.root.GetComponent<MonoBehaviour>().StartCoroutine(loadlevel());
            loading = true;
        }
    }

    IEnumerator loadlevel() {
        yield return new WaitForEndOfFrame();
        if(delay != 0)
            yield return new WaitForSeconds(delay);
        GameGUI.values.Clear();
        // A level of 999 reloads the current scene instead of naming a build index.
        SceneManager.LoadScene(level == 999 ? SceneManager.GetActiveScene().buildIndex: level);
    }
}
