using UnityEngine;

public class StarterCam : MonoBehaviour
{

    public float heightDamping = 2.0f;
    public float rotationDamping = 3.0f;

    public Transform poses;
    static StarterCam instance;
    Transform target;
    // Use this for initialization
    void Start()
    {
        instance = this;
    }

    // Update is called once per frame
    void LateUpdate()
    {
        if (!target)
            return;
        // Early out if we don't have a target

        // Calculate the current rotation angles
        float wantedRotationAngle = target.eulerAngles.y;

        float wantedHeight = target.position.y;
        float currentRotationAngle = transform.eulerAngles.y;
        float currentHeight = transform.position.y;
        // Damp the rotation around the y-axis
        currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);

        // Damp the height
        currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.deltaTime);

        // Convert the angle into a rotation
        Quaternion currentRotation = Quaternion.Euler(0, currentRotationAngle, 0);

        transform.position = target.position;

        // Set the height of the camera
        transform.position = new Vector3(transform.position.x, currentHeight, transform.position.z);

        // Always look at the target
        transform.LookAt(target.position + target.forward*50);
    }
    public static void SetCam(string name)
    {
        if (!instance)
            return;
        Transform val = instance.poses.Find(name);
        if (val)
        {
            instance.target = val;
        }
        else
        {
            instance.target = instance.poses.Find("Default");
        }
    }
}
