/*
 * Scene-level controller; the most recently awakened one becomes the static instance. Awake
 * applies the frame-rate cap and the quality and terrain preferences, resets GameGUI and
 * CrossInput, and registers "pause". If no player was assigned, Start moves the Player-tagged
 * object to "baspos". Update handles Escape, and SetPlayer and GetPlayer expose the current player
 * and raise PlayerChanged.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{
    public static GameManager instance;
    public GameObject player;
    public GameObject[] disableOnPause;
    public delegate void OnPlayerChanged(GameObject Player);
    public static OnPlayerChanged PlayerChanged;
    bool paused;
	public static int level=-1;
    public int starter;

    bool fadetime;
    void Awake()
    {
        instance = this;
        Application.targetFrameRate=40;
        QualitySettings.SetQualityLevel(PlayerPrefs.GetInt("quality",3));
        // A value of -1 means no saved preference, and the terrain keeps its scene settings.
        int drawTree = PlayerPrefs.GetInt("drawtree", -1);
        float terrainerror = PlayerPrefs.GetFloat("terrainerror", -1);
        foreach (Terrain terrain in FindObjectsOfType<Terrain>())
        {
            if (drawTree != -1)
                terrain.drawTreesAndFoliage = drawTree == 1;

          if(terrainerror!=-1)
            terrain.heightmapPixelError = 200 - terrainerror;
        }
        // Clearing here drops registrations from the previous scene. Components that register in
        // Start, such as CarPaint, run after every Awake, so their entries survive.
        GameGUI.values.Clear();
        GameGUI.RegisterP("pause", pause);
        // The time scale and audio are reset in case the previous scene was left paused.
        Time.timeScale = 1;
        AudioListener.pause = false;
        CrossInput.axis.Clear();
        CrossInput.button.Clear();
        Debug.Log("GameManager");
        if (player)
            player.tag = "Player";
    }

    void Start()
    {
        GameObject spawn;
        // This runs only when the scene has a "baspos" object and no player was set in the
        // inspector. An object tagged Player must then exist.
        if ((spawn = GameObject.Find("baspos")) && !player)
        {
           
            player = GameObject.FindGameObjectWithTag("Player");
            player.transform.position = spawn.transform.position;
            player.transform.rotation = spawn.transform.rotation;
        }

    }

    void Update()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            // In the game view, Escape returns to the starter scene, clearing the registry first;
            // anywhere else it shows the "exit" panel.
            if (NavigationManager.Get("Game") && NavigationManager.Get("Game").gameObject.activeInHierarchy)
            {
                GameGUI.values.Clear();
                Application.LoadLevel(starter);
            }
            else
            NavigationManager.Get("exit").gameObject.SetActive(true);
          
        }
    }
    public static void SetPlayer(GameObject g,bool destroyold=false)
    {
        if (destroyold)
        {
            Destroy(instance.player);
        }
        instance.player = g;
        if (PlayerChanged != null) PlayerChanged(g);
    }
    public static GameObject GetPlayer()
    {
        return instance.player;
    }

    /// <summary>
    /// Registered as "pause" and called with any arguments, which it ignores. Each call toggles the
    /// state: a time scale of 0 freezes time-based updates and audio, and the objects in
    /// disableOnPause stay hidden while paused.
    /// </summary>
    public void pause(params object[] obj)
    {
        paused = !paused;


        if (paused)
        {
            foreach (GameObject g in disableOnPause)
            {
                g.SetActive(false);
            }
            Time.timeScale = 0;
            AudioListener.pause = true;
        }
        else
        {
            foreach (GameObject g in disableOnPause)
            {
                g.SetActive(true);
            }
            Time.timeScale = 1;
            AudioListener.pause = false;
        }
    }
}
