/*
 * Highlights one menu tab at a time and shows or hides tab labels by index.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuTextButtonController : MonoBehaviour
{

    public GameObject[] icons;
    public Text[] textButtons;

    /// <summary>
    /// icons and textButtons are indexed in parallel, so textButtons needs at least as many entries
    /// as icons; -1 matches no index and clears every highlight.
    /// </summary>
    public void SetIcons(int num)
    {
        for (int i = 0; i < icons.Length; i++)
        {
            if(i == num)
            {
                icons[i].SetActive(true);
                textButtons[i].color = Color.white;
            }
            else
            {
                icons[i].SetActive(false);
                textButtons[i].color = Color.black;
            }
        }
    }

    public void SetTextButtonActive(int num,bool active)
    {
        textButtons[num].gameObject.SetActive(active);
    }

    public void UnlockTextButton(int num)
    {
        textButtons[num].gameObject.SetActive(true);
    }
}
