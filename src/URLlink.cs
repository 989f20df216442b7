/*
 * Opens the stored URL with the system handler and recolours the link text with usedColor.
 */
using UnityEngine;
using UnityEngine.UI;

public class URLlink : MonoBehaviour {
    public Color usedColor;
    public Text text;
    public string url;

    public void OpenURL() {
        text.color = usedColor;
        Application.OpenURL(url);
    }
}
