using UnityEngine;

/// <summary>
/// 3D ascend scene played behind the ascend reward popup.
/// </summary>
public class MenuAnimPrefabAscendScript : MonoBehaviour
{
    public Animation ascendAnimation;

    public void Show()
    {
        gameObject.SetActive(true);
        ascendAnimation.Play();
    }

    public void Close()
    {
        ascendAnimation.Stop();
        gameObject.SetActive(false);
    }
}
