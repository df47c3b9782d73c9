/*
 * Selects and runs one level inside a shared scene. Awake takes the level number, activates the
 * matching child object and gathers the LevelTasks beneath it, and Start fills the quest UI for
 * that level. Tasks report back through the static TaskFinished and LevelFailed, which reach the
 * single instance; the done flag lets only the first outcome take effect and freezes the timer
 * display. Completing a level unlocks the next one in PlayerPrefs, and LoadNextLevel and
 * RestartLevel both reload the same scene with a new GameManager.level.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class LevelManager : MonoBehaviour {

    public static LevelManager instance;

    [System.Serializable] public struct TQuest {
        public string key;
        public string format;
        public int count;
    }

    [System.Serializable] public struct LQuest {
        public TQuest[] tasks;
    }

    public int level = 1;
    public Text Timer;
    public Slider stimer;
    public QuestUI ui;
    public GameObject Complete;
    public GameObject Failed;
    public LQuest[] LevelQuests;

    private bool done = false;
    public bool debug;

    List<LevelTask> tasks = new List<LevelTask>();

    void Awake() {
        // The first level's flag is set on every load, without a tag prefix.
        PlayerPrefs.SetInt("lvl1", 1);
        if(!debug)
            level = GameManager.level;
        // A level of -1 means there is no level to run, so the manager removes itself without
        // setting instance.
        if(level == -1) {
            Destroy(this.gameObject);
            return; }
        Debug.Log("level " + level);
        instance = this;
        // Levels map to 1-based children, so level 1 activates child 0; the child is activated
        // first because GetComponentsInChildren skips inactive objects.
        var t = transform.GetChild(level - 1);
        t.gameObject.SetActive(true);
        tasks.AddRange(t.GetComponentsInChildren<LevelTask>());
    }
	// Use this for initialization
	void Start () {
        if(ui) {
            ui.setitems(LevelQuests[level - 1].tasks);
        }
    }

    public void EnableTimer(float seconds) {
        if(Timer) {
            Timer.gameObject.SetActive(true);
            // The "000" format rounds to a whole number padded to three digits, so 7.6 seconds
            // shows as 008.
            Timer.text = seconds.ToString("000");
        }
        if(stimer) {
            stimer.gameObject.SetActive(true);
            stimer.maxValue = seconds;
        }
    }

    public void SetTimer(float seconds) {
        // Once the level has ended, the timer display stops changing.
        if(done)
            return;
        if(Timer) {
            Timer.text = seconds.ToString("000");
        }
        if(stimer) {
            stimer.value = seconds;
        }
    }

    // Update is called once per frame
    void Update () {
	}

    public static void LevelFailed() {
        if(!instance.done) {
            instance.Failed.SetActive(true);
            instance.done = true;
        }
    }

    public static void TaskFinished(LevelTask task) {
        if(instance) {
            instance.tasks.Remove(task);
            // Completion needs an empty pending list, no earlier outcome and a time scale other
            // than zero.
            if(instance.tasks.Count == 0 && !instance.done && Time.timeScale != 0) {
                if(instance.Complete) {
                    instance.Complete.SetActive(true);
                }
                instance.done = true;

                // The unlock key joins the selected level tag, "lvl" and the next level number;
                // tag "A" at level 2 gives "Alvl3".
                PlayerPrefs.SetInt(LevelSelector.lvltag + "lvl" + (instance.level+1), 1);
                PlayerPrefs.Save();
        }
            
        }
    }

    public void LoadNextLevel() {
        GameManager.level = level + 1;
        UnityEngine.SceneManagement.SceneManager.LoadScene(UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex);
    }

    public void RestartLevel() {
        GameManager.level = level;
        UnityEngine.SceneManagement.SceneManager.LoadScene(UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex);
    }

    [ContextMenu("Clear Preferences")]
    public void ClearPrefs() {
        PlayerPrefs.DeleteAll();
    }

}
