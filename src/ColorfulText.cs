/*
 * Writes mainText in mainColor followed by colorText inside a rich-text colour tag for
 * secondColor.
 */
using UnityEngine;
using UnityEngine.UI;

public class ColorfulText : MonoBehaviour
{
    public Color        mainColor;
    public Color        secondColor;
    public Text         text;

    
    public void SetText(string mainText, string colorText)
    {
        text.color = mainColor;
        // ToHtmlStringRGBA returns eight hex digits without '#', so opaque red becomes
        // "<color=#FF0000FF>". The tag only renders when rich text is enabled on the Text.
        text.text = string.Format("{0} <color=#{1}>{2}</color>", mainText,
                                                                    ColorUtility.ToHtmlStringRGBA(secondColor), 
                                                                    colorText);
    }
}
