using UnityEngine;

/// <summary>
/// A track module's scene lights; the camera manager takes the car light from the first real-time
/// one.
/// </summary>
public class ModuleTrackController : MonoBehaviour
{
    public static ModuleTrackController instance;

    public Light[] realTimeLights;

    private void Awake()
    {
        instance = this;
    }
}
