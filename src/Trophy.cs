using System.Collections;
using UnityEngine;

/// <summary>
/// The collectible trophy on the road. It shows up after a random delay and stays for a while, both
/// from TrophyController's table for the session time; tapping it while shown counts it and opens
/// the rewarded-video popup.
/// </summary>
public class Trophy : MonoBehaviour
{
    public static Trophy instance;

    public bool activated;

    [SerializeField] private GameObject model;
    [SerializeField] private TrophyAnims anims;

    private void Awake()
    {
        instance = this;
        model.SetActive(false);
    }

    private void Start()
    {
        StartCoroutine(ShowLoop());
    }

    /// <summary>
    /// Waits between the row's min and max delay, then shows the trophy for the row's duration. Before
    /// the first row applies both are 0, so nothing is shown until it does.
    /// </summary>
    private IEnumerator ShowLoop()
    {
        while (true)
        {
            Vector2 delay = TrophyController.Instance.GetMinMaxTime();
            yield return new WaitForSeconds(Random.Range(delay.x, delay.y));

            float duration = TrophyController.Instance.GetDuration();
            if (duration > 0)
            {
                Show();
                yield return new WaitForSeconds(duration);
                Hide();
            }
        }
    }

    private void Show()
    {
        activated = true;
        model.SetActive(true);
        anims.StartArrowAnim();
    }

    private void Hide()
    {
        activated = false;
        anims.StopAnimation();
        model.SetActive(false);
    }

    /// <summary>
    /// A tap after the trophy went away again does nothing.
    /// </summary>
    public void TrophyCollected()
    {
        if (!activated)
            return;

        Hide();
        PlayerDataController.TrophyCount++;
        GUIController.instance.ShowAdPopup();
    }
}
