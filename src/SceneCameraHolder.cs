/*
 * Switches between a normal and a menu camera and reports which is in use, through a static
 * instance that is null until this Start has run.
 */
using UnityEngine;

public class SceneCameraHolder : MonoBehaviour
{
    public static SceneCameraHolder instance;
    
    // Refs
    [SerializeField] private Camera normalCamera;
    [SerializeField] private Camera menuCamera;
    [SerializeField] private Animation critAnim;
    
    private void Start()
    {
        instance = this;
    }

    public void SwitchCamera(bool switchToMenuCam)
    {
        normalCamera.gameObject.SetActive(!switchToMenuCam);
        menuCamera.gameObject.SetActive(switchToMenuCam);
    }

    public Camera GetMainCamera()
    {
        return normalCamera;
    }

    public Camera GetActiveCamera()
    {
        // The normal camera wins if both are active; null comes back when neither is.
        if (normalCamera.gameObject.activeSelf)
        {
            return normalCamera;
        }

        if (menuCamera.gameObject.activeSelf)
        {
            return menuCamera;
        }

        return null;
    }

    public void PlayCriticalAnimation()
    {
        // The crit animation plays only while the normal camera is active.
        if (normalCamera.gameObject.activeSelf)
        {
            critAnim.Play();    
        }
    }
}
