/*
 * Turns device tilt into CrossInput's "Horizontal", "Vertical" and "Pitch" axes, measured against
 * a rest pose captured at calibration. Start calibrates to the current tilt and loads the on/off
 * preference, and the GUI messages "calibrateac" and "setaccelo" can redo either later. While the
 * preference is on, each Update rotates the raw reading through the stored inverse matrix and
 * writes scaled, clamped axes.
 */
using UnityEngine;

public class AcceleroInput : MonoBehaviour
{
    public float xcal;
    public float ycal;
    public bool vert=true;
    public float x;

    Matrix4x4 calibrationMatrix;
    Vector3 val;
    Vector3 wantedDeadzone = Vector3.zero;
    void Awake()
    {
        GameGUI.RegisterP("calibrateac", calibrateAccelerometer);
        GameGUI.RegisterP("setaccelo", setaccelo);
    }

    /// <summary>
    /// Stores only the raw x and y tilt; Update reads neither field and uses calibrationMatrix
    /// instead.
    /// </summary>
    public void calibarate(object[] o)
    {

        xcal = Input.acceleration.x;
        ycal = Input.acceleration.y;
    }
    void calibrateAccelerometer(object[] o)
    {
        wantedDeadzone = Input.acceleration;
        // Rotation that takes the face-up gravity direction (0,0,-1) onto the current reading; its
        // inverse later maps this pose back onto that direction.
        Quaternion rotateQuaternion = Quaternion.FromToRotation(new Vector3(0.0f, 0.0f, -1.0f), wantedDeadzone);

        //calculate the deviation 
        Matrix4x4 matrix = Matrix4x4.TRS(Vector3.zero, rotateQuaternion, new Vector3(1.0f, 1.0f, 1.0f));
        calibrationMatrix = matrix.inverse;
        print("calibarating");
    }

    bool useaccelo;
    void setaccelo(object[] o)
    {
        // Only a bool first argument changes the stored preference; a null or empty call, as from
        // Start, just reloads it.
        if (o != null && o.Length > 0 && o[0] is bool) PlayerPrefs.SetInt("accelerometer", (bool)o[0] ? 1 : 0);
        useaccelo = PlayerPrefs.GetInt("accelerometer") == 1;
    }

    Vector3 getAccelerometer(Vector3 accelerator)
    {
        return calibrationMatrix.MultiplyVector(accelerator);
    }

    void Start()
    {
        calibrateAccelerometer(null);
        setaccelo(null);
    }
    void Update()
    {
        if (!useaccelo) return;
        val = getAccelerometer(Input.acceleration);
        // Doubling means a 0.5 deviation already gives full deflection; e.g. val.x 0.3 gives 0.6,
        // and 0.7 clamps to 1.
        CrossInput.SetAxis("Horizontal", Mathf.Clamp(val.x * 2, -1, 1));
        if (vert)
             CrossInput.SetAxis("Vertical", Mathf.Clamp(val.y * 2, -1, 1));
        // Pitch is written from the same y value whether or not vert is set.
        CrossInput.SetAxis("Pitch", Mathf.Clamp(val.y * 2, -1, 1));
    }
}
