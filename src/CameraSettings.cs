/*
 * Editor helper whose context-menu action fills FixedPoints with the direct children of a child
 * named "CameraPoses", in sibling order; without that child the array is left unchanged.
 */
using UnityEngine;

public class CameraSettings : MonoBehaviour
{

    public Transform[] FixedPoints;
    [ContextMenu("Set points")]
    public void AutoSet()
    {
        Transform tr = transform.Find("CameraPoses");
        if (tr)
        {
            FixedPoints = new Transform[tr.childCount];
            for (int i=0;i< FixedPoints.Length; i++)
            {
                FixedPoints[i] = tr.GetChild(i);
            }
        }
    }
}
