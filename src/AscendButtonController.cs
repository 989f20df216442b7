/*
 * Enables the ascend button only once the ascend tutorial has ended and the saved stage number is
 * above 50. Otherwise it shows the locked text and dims the group to 0.3 alpha, with raycasts and
 * interaction off.
 */
using MIVEFEN.Localization;
using UnityEngine;
using UnityEngine.UI;

public class AscendButtonController : MonoBehaviour
{
    public CanvasGroup fadeGroup;

    public Text infoText;

    public void Refresh()
    {
		if (TutorialController.AscendTutorialEnd() && StagesDataController.LoadCurrentStageNumber() > 50)
		{
			UnableButton();
		}
		else
		{
			DisableButton();
		}
    }

	public void UnableButton()
	{
		infoText.text = LocalizationManager.GetText("skills_resetgame_text");

		fadeGroup.alpha = 1;
		fadeGroup.blocksRaycasts = true;
		fadeGroup.interactable = true;
	}

	private void DisableButton()
	{
		infoText.text = LocalizationManager.GetText("skills_resetgame_button_locked_text");

		fadeGroup.alpha = 0.3f;
		fadeGroup.blocksRaycasts = false;
		fadeGroup.interactable = false;
	}
		

}
