using UnityEngine;

/// <summary>
/// The main scene camera. Full-screen windows switch it off while they cover the road, so nothing
/// is drawn behind them, and back on when they close.
/// </summary>
[RequireComponent(typeof(Camera))]
public class MainCam : MonoBehaviour
{
    public static MainCam instance;

    private Camera cam;

    private void Awake()
    {
        instance = this;
        cam = GetComponent<Camera>();
    }

    public void EnableCamera()
    {
        cam.enabled = true;
    }

    public void DisableCamera()
    {
        cam.enabled = false;
    }

    public static Camera GetCamera()
    {
        return instance.cam;
    }

    public static Transform GetCameraTransform()
    {
        return instance.transform;
    }
}
