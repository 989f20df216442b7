/*
 * Plays GameController's shared globalButtonSource whenever the Button on this object is clicked,
 * with the listener added in Start.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

[RequireComponent(typeof(Button))]
public class GlobalButtonSound : MonoBehaviour
{
    void Start()
    {
        Button button = GetComponent<Button>();
        button.onClick.AddListener(PlaySound);
    }

    void PlaySound()
    {
        GameController.Instance.globalButtonSource.Play();
    }
}
