/*
 * Fills a tournament reward row from a Reward. It sets a placing icon with an optional text label,
 * then a count and an icon for each prize. Places are zero-based, so place 0 gets the first-place
 * sprite and text labels add 1 for display. Every sprite comes from GUIController.instance, which
 * must exist before SetReward runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class TournamentRewardView : MonoBehaviour
{
    public Text[] rewardText;
    public Image[] rewardIcon;
    public Image positionIcon;
    public Text positionText;


    public void SetReward(MIVEFEN.PlayFabPhotonPlugin.Reward reward)
    {
        if (positionIcon != null)
        {
            // A range covering exactly one of the top three places gets a medal sprite and hides
            // the text, because the icon alone shows the place.
            if (reward.placeFrom == 0 && reward.placeTo == 0)
            {
                positionIcon.sprite = GUIController.instance.firstPlaceIcon;
                if (positionText != null)
                {
                    positionText.gameObject.SetActive(false);
                }
            }
            else if (reward.placeFrom == 1 && reward.placeTo == 1)
            {
                positionIcon.sprite = GUIController.instance.secondPlaceIcon;
                if (positionText != null)
                {
                    positionText.gameObject.SetActive(false);
                }
            }
            else if (reward.placeFrom == 2 && reward.placeTo == 2)
            {
                positionIcon.sprite = GUIController.instance.thirdPlaceIcon;
                if (positionText != null)
                {
                    positionText.gameObject.SetActive(false);
                }
            }
            else
            {
                // Any other single place or range, including a span such as 0 to 2, uses the
                // generic icon with a text label.
                positionIcon.sprite = GUIController.instance.textPlaceIcon;
                if (positionText != null)
                {
                    if (reward.placeFrom != reward.placeTo)
                    {
                        // For example, placeFrom 3 and placeTo 9 display "4-10", while placeFrom 5
                        // alone displays "6".
                        positionText.text = (reward.placeFrom + 1).ToString() + "-" + (reward.placeTo + 1).ToString();
                    }
                    else
                    {
                        positionText.text = (reward.placeFrom + 1).ToString();
                    }
                }
            }
        }
        else
        {
            // Without a position icon, the text label is hidden too, so no placing is shown at
            // all.
            if (positionText != null)
            {
                positionText.gameObject.SetActive(false);
            }
        }

        // Stops at the shortest of prizes, texts and icons. Extra prizes are not shown, and extra
        // slots keep their previous contents.
        for (int i = 0; i < reward.prizes.Count && i < rewardText.Length && i < rewardIcon.Length; i++)
        {
            rewardText[i].text = "x" + reward.prizes[i].count;

            // Short codes and long names map to the same sprites. An unrecognised name leaves the
            // slot's existing sprite in place, though its count text is still updated.
            switch (reward.prizes[i].name)
            {
                case "b":
                    rewardIcon[i].sprite = GUIController.instance.blueprintIcon;
                    break;
                case "p":
                    rewardIcon[i].sprite = GUIController.instance.currencyPremiumIcon;
                    break;
                case "c":
                    rewardIcon[i].sprite = GUIController.instance.currencyCollectIcon;
                    break;
                case "cc":
                    rewardIcon[i].sprite = GUIController.instance.cashCaseIcon;
                    break;
                case "nb":
                    rewardIcon[i].sprite = GUIController.instance.nitroBurstIcon;
                    break;
                case "blueprint":
                    rewardIcon[i].sprite = GUIController.instance.blueprintIcon;
                    break;
                case "premium":
                    rewardIcon[i].sprite = GUIController.instance.currencyPremiumIcon;
                    break;
                case "collect":
                    rewardIcon[i].sprite = GUIController.instance.currencyCollectIcon;
                    break;
                case "cash_case":
                    rewardIcon[i].sprite = GUIController.instance.cashCaseIcon;
                    break;
                case "nitro_burst":
                    rewardIcon[i].sprite = GUIController.instance.nitroBurstIcon;
                    break;
            }
        }
    }
}
