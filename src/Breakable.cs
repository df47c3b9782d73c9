using UnityEngine;

public class Breakable : MonoBehaviour
{
  public int mass;


  // Use this for initialization
  void Start()
  {

  }

  // Update is called once per frame
  void Update()
  {

  }



  internal void Crash()
  {
    Breakable[] breakables = GetComponentsInChildren<Breakable>();
    // breakables holds this one too; each Crash1 tells its own BreakListeners once.
    foreach (Breakable brk in breakables)
    {
      brk.Crash1();
    }
  }

  public void Crash1()
  {
    transform.parent = null;
    if (!gameObject.GetComponent<Rigidbody>())
    {
      gameObject.AddComponent<Rigidbody>();
    }

    // Mass comes from the integer field.
    gameObject.GetComponent<Rigidbody>().mass = mass;
    // Destroy is deferred to the end of the frame, so the rest of this method still runs.
    Destroy(this);
    if (GetComponent<Buoyancy>())
    {
      // Re-runs Buoyancy's Start once the Rigidbody exists.
      GetComponent<Buoyancy>().Start();
    }
    AssetManager.playSound("Crack", new Vector3(), false);
    foreach (BreakListener brk in gameObject.GetComponents<BreakListener>())
    {
      brk.OnBreak();
    }
  }
}
