/// <summary>
/// Names the two camera behaviours a camera setting can choose; Program uses SmoothFollow.
/// </summary>
public enum CameraType
{
    SmoothFollow,
    Fixed
}
