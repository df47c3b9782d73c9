using UnityEngine;

public class NoParent : MonoBehaviour
{
  // Use this for initialization
  void Start()
  {
    // Detaches while keeping world position. The object no longer follows its parent.
    transform.parent = null;
  }

  // Update is called once per frame
  void Update()
  {
  }
}
