/*
 * Public Hide and Show methods make this GameObject inactive or active.
 */
using UnityEngine;


[System.Serializable]
public class HideAnim : MonoBehaviour 
{
    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void Show()
    {
        gameObject.SetActive(true);
    }
}
