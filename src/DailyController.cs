/*
 * Shows the daily reward window. Refresh numbers each DailyElement from day 1 and marks days below
 * DailyManager's last daily as rewarded; SetDaily picks the active day and plays its highlight.
 * Show opens only outside the WaitForTurn tutorial step, when a new daily exists and the device is
 * online, otherwise it shows the no-internet popup. CollectDaily checks connectivity again, then
 * DailyAnim grants the reward, plays the press animation and closes the window when that clip
 * ends.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using MIVEFEN;

public class DailyController : MonoBehaviour, IClose
{
    /// <summary>
    /// Zero-based index into list, set by SetDaily from the one-based active day.
    /// </summary>
    int activeDaily;
    public DailyElement[] list;
    public Text dailyName;
    public Animation buttonAnim;
    public Image dailyImage;
    public Text dailyText;

    private void Start()
    {
        Refresh();       
        SetDaily();
    }

    /// <summary>
    /// Control
    /// </summary>

    public void Refresh()
    {
        for (int i = 0; i < list.Length; ++i)
        {
            // Days are one-based: list[0] is day 1.
            list[i].day = i + 1;
            list[i].Refresh();
            // Example: GetLastDaily returns 3, so elements 0, 1 and 2 (days 1 to 3) show as
            // rewarded.
            if (i < DailyManager.Instance.GetLastDaily())
            {
                list[i].SetRewarded();
            }
        }

        // Uses whatever activeDaily holds; in Start, Refresh runs before SetDaily, so the first
        // call reads index 0.
        dailyImage.sprite = list[activeDaily].icon.sprite;
        dailyText.text = list[activeDaily].rewardText.text;
    }

    public void Show()
    {
        if (TutorialController.GetStep() == TutorialStep.WaitForTurn)
        {
            return;
        }

        if (DailyManager.Instance.NewDaily())
        {
            if (ConnectivityManager.Instance.IsInternetConnected())
            {
                GUIController.instance.WillShowFullScreenWindow();
                Refresh();
                gameObject.SetActive(true);
                SetDaily();
                GUIController.instance.AddToBackQueue(gameObject);
                GameController.Instance.AddFullScreenWindow();
                ProgressBarController.instance.BlockAnimation = true;
                MenuPanel.instance.lockerController.HideLockers();
            }
            else
            {                               
                GUIController.instance.noInternetPopup.Show();
            }
        }
    }

    public void Close()
    {
        GUIController.instance.WillHideFullScreenWindow();
        gameObject.SetActive(false);
        DailyManager.Instance.canShowDaily = false;
        GUIController.instance.RemoveFromBakcQueue();

        // The daily button stays visible only while another daily can still be collected.
        if(!DailyManager.Instance.CanCollectDaily()) 
            GUIController.instance.dailyButton.SetActive(false);
        else
            GUIController.instance.dailyButton.SetActive(true);

        MenuPanel.instance.SetLockers();
        GameController.Instance.RemoveFullScreenWindow();

        // BlockAnimation is released here only when the menu panel is not showing.
        if (!MenuPanel.instance.isShow)
        {
            ProgressBarController.instance.BlockAnimation = false;
        }
    }

    public void SetDaily()
    {
        // GetActiveDaily returning 1 selects list[0].
        activeDaily = DailyManager.Instance.GetActiveDaily() - 1;
        dailyImage.sprite = list[activeDaily].icon.sprite;
        dailyText.text = list[activeDaily].rewardText.text;
        list[activeDaily].GetComponent<Animation>().Play("Collect_content_anim");
    }

    public void CollectDaily()
    {
        if (!ConnectivityManager.Instance.IsInternetConnected())
        {            
            GUIController.instance.noInternetPopup.Show();
            return;
        }

        StartCoroutine("DailyAnim");
    }

    private IEnumerator DailyAnim()
    {
        // The reward is granted at once, before any animation runs.
        DailyManager.Instance.CollectDaily();
        GUIController.instance.dailyButton.SetActive(false);
        buttonAnim.Play();

        list[activeDaily].GetComponent<Animation>().Play("Collect_Press_content_anim");
        // Waits exactly the clip length, so the window hides only after the press animation ends.
        yield return new WaitForSeconds(list[activeDaily].GetComponent<Animation>().GetClip("Collect_Press_content_anim").length);
        gameObject.SetActive(false);
        ProgressBarController.instance.BlockAnimation = false;
        GUIController.instance.RemoveFromBakcQueue();
        MenuPanel.instance.SetLockers();
        GameController.Instance.RemoveFullScreenWindow();
    }
}
