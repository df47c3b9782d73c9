/*
 * Runs a repeating taxi job: a passenger appears at a random waypoint, is picked up and is driven
 * to a second random waypoint. At the drop-off, the pickup and ride times are shown and paid out.
 * A TaxiTaskHelper on the waypoint calls SetWaypoint whenever the player stops there long enough.
 * The inside flag alternates between the two legs and is true while the waypoint is a pickup. Each
 * frame, an arrow above the player is turned toward the current waypoint.
 */
using UnityEngine;

public class TaxiTask : MonoBehaviour {

    public Transform taxiposes;
    public Transform waypoint;
    
    public GameObject[] characters;
    public Transform arrow;
    public TaxiUI ui;

    Vector3[] poses;
    Vector3 lpos = Vector3.zero;

    Vector3 arrowOffset = new Vector3(0, 4, 0);
    
    [System.NonSerialized]
    public bool inside=false;
    public GameObject adam;
    Transform player;
    float currtime = -1;
    float wtime;
    float gtime;
    public bool debug = false;

    void Start() {
        poses = new Vector3[taxiposes.childCount];

        for(int i = 0; i < taxiposes.childCount; i++) {
            poses[i] = taxiposes.GetChild(i).position;
        }

        SetWaypoint();

        player = GameManager.GetPlayer().transform;
        waypoint.GetComponentInChildren<TaxiTaskHelper>().task = this;
    }

    void Update() {
        arrow.position = player.position + arrowOffset;
        arrow.LookAt(lpos);
      }

    Vector3 GetRandomPos() {
        Vector3 pos;
        do {
            pos = poses[Random.Range(0, poses.Length)];
        } while(Vector3.Distance(pos,lpos)< 10);
        lpos = pos;
        return pos;
    }

    public void SetWaypoint() {
        GetRandomPos();
        // debug leaves the waypoint in place for the first call only, because it is cleared below.
        if(!debug) {
            waypoint.position = lpos;
        }
        // currtime is -1 only before the first call, so nothing is timed when the first passenger
        // appears.
        if(currtime != -1) {
            if(!inside) {
                gtime = Time.time - currtime;
                GameManager.instance.pause(null);
                ui.stex.text = totime(wtime);
                ui.etex.text = totime(gtime);
                // Pay is (1000 - total seconds) * 0.1, truncated: 40 s to reach the pickup and 60
                // s riding give 90.
                float money = ((500 - (wtime + gtime)) + 500) * 0.1f;
                    ui.money.text = ((int)money).ToString();
                    Money.AddMoney((int)money);

                    NavigationManager.SetActive("taxicomplete", true);
                    AssetManager.playSound("complete", Vector3.zero, true);

                adcontrol.showlevelad();


            }
            else {
                // wtime holds the time taken to reach the passenger.
                wtime = Time.time - currtime;
            }
        }
        currtime = Time.time;
        debug = false;
        
        if(!inside) {
            if(adam)
                Destroy(adam);
            // A new random passenger replaces the previous one and is parented at the waypoint.
            adam = Instantiate(characters[Random.Range(0, characters.Length)]);
            adam.transform.parent = waypoint;
            adam.transform.localPosition = Vector3.zero;
        }
        else {
            // The passenger is hidden while riding; TaxiTaskHelper shows it again at the drop-off.
            adam.SetActive(false);
        }

        inside = !inside;

    }
    public static string totime(float i) {
        var m = ((int)i / 60);
        var s = ((int)i % 60);
        // 125.7 seconds gives 2 minutes and 5 seconds, shown as 02:05.
        return m.ToString("00") + ":" + s.ToString("00");
    }
}
