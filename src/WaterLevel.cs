/*
 * Marks the water surface height that Buoyancy reads from the first instance it finds.
 */
using UnityEngine;

public class WaterLevel : MonoBehaviour
{
    public float level;
}
