using UnityEngine;

/// <summary>
/// Ascend pane opened from the skills tab: shows the ascend reward a reset would give now, and
/// holds the button that opens the AscendPopup confirmation. force shows it at once, without the
/// opening animation.
/// </summary>
public class AscendPaneController : MonoBehaviour, IClose
{
    public TextManager rewardText;
    public Animation showAnimation;

    public void Show(bool force)
    {
        gameObject.SetActive(true);
        GUIController.instance.AddToBackQueue(gameObject);
        // Completed stages only, as ASCEND_RESET counts them.
        BigNumber reward = AscendManager.CalculateAscendRewardByStages(StagesManager.LoadCurrentStage().stageNumber - 1);
        rewardText.SetText(string.Format("{0}{1}", "{0}", reward.GetAmount()), IconIndex.Ascend);
        if (!force)
        {
            showAnimation.Play();
        }
    }

    public void Close()
    {
        gameObject.SetActive(false);
        GUIController.instance.RemoveFromBakcQueue();
    }
}
