using UnityEngine;

public class Accelerometer : MonoBehaviour
{
    void Awake()
    {
    }
    void Update()
    {
        float main = Input.acceleration.x;
        if (Mathf.Abs(main) < 0.03f)
        {
            CrossInput.SetAxis("Horizontal", 0);
            return;
        }
        else
        {
            CrossInput.SetAxis("Horizontal", main * 2);
        }
    }
}
