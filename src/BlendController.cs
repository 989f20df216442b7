using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Screen blend played on stage changes and boss arrivals, and the camera frame switch between
/// game and menu views.
/// </summary>
public class BlendController : MonoBehaviour
{
    public Image blend;
    public Animation blendAnimation;
    public Animation bossAnimation;

    public void ShowBlend()
    {
        blend.gameObject.SetActive(true);
        blendAnimation.Play();
    }

    public void HideBlend()
    {
        blendAnimation.Stop();
        blend.gameObject.SetActive(false);
    }

    public void PlayBossAnim()
    {
        bossAnimation.Play();
    }

    /// <summary>
    /// Moves the camera to the CameraManager frame of that name, e.g. "MenuCamera". Scenes without
    /// the 3D camera rig have no CameraManager.
    /// </summary>
    public void ChangeCameraFrame(string frameName)
    {
        if (MIVEFEN.CameraManager.instance != null)
        {
            MIVEFEN.CameraManager.instance.SetActiveFrame(frameName);
        }
    }
}
