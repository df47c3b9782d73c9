/*
 * Holds the list of camera settings on a vehicle that NewCamera cycles through: GetCam returns the
 * current entry and NextCam advances with wrap-around. The component removes itself on Start when
 * the list is empty.
 */
using UnityEngine;

public class NewCameraSettings : MonoBehaviour {

    [System.Serializable]
    public struct CameraSetting{
        public CameraType type;
        public Transform container;
    }
    public CameraSetting[] settings;
    // Use this for initialization
    void Start () {
        if (settings.Length == 0)
            Destroy(this);
	}
    int currindex;
	// Update is called once per frame
	void Update () {
	}
    public CameraSetting NextCam()
    {
        // e.g. with 3 settings, successive calls return indexes 1, 2, 0, 1.
        currindex++;
        if (currindex>=settings.Length)
        {
            currindex = 0;
        }
        return settings[currindex];
    }
    public CameraSetting GetCam()
    {
        return settings[currindex];
    }

}
