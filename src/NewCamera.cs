/*
 * Camera rig that follows the player, or t_target when set, in a mode taken from the player's
 * NewCameraSettings. SetCam copies the chosen setting's container local pose onto the child
 * offset, so the view sits at that offset from the rig, and the "cameraswitch" message steps to
 * the next setting. LateUpdate moves the rig onto the target each frame and either copies its
 * rotation or eases toward its heading.
 */
using UnityEngine;


public class NewCamera : MonoBehaviour {

    Transform c_target;
    [System.NonSerializedAttribute]
    public Transform t_target;


    [SerializeField] private float m_TurnSpeed = 1f;

    private Vector3 m_RollUp;
    public static NewCamera instance;

    CameraType type;
    NewCameraSettings settings;

    void Awake()
    {
        GameGUI.RegisterP("cameraswitch", switchcam);
    }

    void Start () {
        c_target = GameManager.GetPlayer().transform;
        settings = c_target.GetComponent<NewCameraSettings>();
        instance = this;
        offset = transform.GetChild(0);
        // Requires the player to carry NewCameraSettings with at least one entry, and this object
        // to have a child.
        SetCam(settings.GetCam());
    }
    public void switchcam(object[] v)
    {
        if (settings)
        {
            NewCameraSettings.CameraSetting g = settings.NextCam();
            SetCam(g);
        }
    }
    public Transform offset;
    public void SetCam(NewCameraSettings.CameraSetting c)
    {
        type = c.type;
        offset.localPosition = c.container.localPosition;
        offset.localRotation = c.container.localRotation;
    }

    void LateUpdate()
    {
        float delta = Time.deltaTime;
        Transform current;
        if (t_target)
            current = t_target;
        else
            current = c_target;
        switch (type)
        {
            case CameraType.SmoothFollow:
                transform.position = current.position;
                Vector3 nforward = current.forward;
                // Scaling the forward y by 0.3 damps how much of the target's pitch the camera
                // follows, and roll is always kept level to world up.
                nforward.y *= 0.3f;
                m_RollUp = Vector3.up;
                Quaternion targetRotation = Quaternion.LookRotation(nforward, m_RollUp);
                // The factor m_TurnSpeed*delta closes that share of the gap each frame; e.g.
                // 1*0.016 closes about 1.6% at 60 fps.
                transform.rotation = Quaternion.Lerp(transform.rotation, targetRotation, m_TurnSpeed * delta);
                break;
            case CameraType.Fixed:
                transform.position = current.position;
                transform.rotation = current.rotation;
                break;
        }

    }

}
