/*
 * Drives a rating prompt with three panels: a main choice panel, a feedback panel and a thanks
 * panel. Show starts on the main panel and registers the window with the blur and the back queue,
 * and Hide undoes both. Each rating choice goes through RateOption. Submitting feedback records a
 * low rating and opens a share sheet, and confirming the thanks panel hides the window and then
 * adds rewardHard to the premium amount.
 */
using MIVEFEN.Rater.Standard;
using UnityEngine;
using UnityEngine.UI;

public class AlternativeRaterWindow : MonoBehaviour,IClose
{

    public BlockRaycaster block;

	[SerializeField] private GameObject mainGroup;
	[SerializeField] private GameObject feedbackGroup;
	[SerializeField] private GameObject thanksGroup;

	[SerializeField] private InputField feedbackInputField;
	[SerializeField] private GameObject submitFeedbackButton;

	[SerializeField] private TextManager mainRewardDisplay;
	[SerializeField] private TextManager thanksRewardDisplay;

	private string feedbackMessage = string.Empty;

	/// <summary>
	/// Premium amount, both shown in Show and added by GiveReward.
	/// </summary>
	private int rewardHard = 200;

	public void Show()
	{


		GameController.Instance.addBlurOnWindow();
		GUIController.instance.AddToBackQueue(gameObject);
		gameObject.SetActive(true);

		mainGroup.SetActive(true);
		feedbackGroup.SetActive(false);
		thanksGroup.SetActive(false);

		block.Block(1.5f); 
	

		// The "{0}" prefix is left unformatted and passed to SetText with the premium icon index,
		// followed by the amount, e.g. "{0}200".
		mainRewardDisplay.SetText("{0}" + rewardHard, IconIndex.Premium);
		thanksRewardDisplay.SetText("{0}" + rewardHard, IconIndex.Premium);
	}

	/// <summary>
	/// Option 0 dismisses, 1 records a low rating and 2 a high rating. Only 1 and 2 set the
	/// ShowRater preference to true, and any other value does nothing.
	/// </summary>
	private void RateOption(int option)
	{
		switch (option)
		{
			case 0:
				StandardRaterBase<StandardRater>.Instance.NoAction();
				break;

			case 1:
				StandardRaterBase<StandardRater>.Instance.LowAction();
				PlayerPrefsController.SetBool("ShowRater",true);
				break;

			case 2:
				StandardRaterBase<StandardRater>.Instance.HighAction();
				PlayerPrefsController.SetBool("ShowRater",true);
				break;
		}
	}

	private void SendEmail()
	{
		string email = "feedback@studio.example";
		string subject = "Feedback";
		string body = feedbackMessage;

		SharePlugin.Share(email, subject, body, null, true);
	}

	public void FeedbackChanged(string newMessage)
	{
		feedbackMessage = newMessage;

		submitFeedbackButton.SetActive(feedbackMessage.Length>0);
	}

	public void FeedbackCancelAction()
	{
		feedbackGroup.SetActive(false);
		mainGroup.SetActive(true);
	}

	public void FeedbackSubmitAction()
	{
		feedbackGroup.SetActive(false);
		thanksGroup.SetActive(true);

		RateOption(1);

		SendEmail();
	}

	public void FeedbackAction()
	{
		mainGroup.SetActive(false);
		feedbackGroup.SetActive(true);

		submitFeedbackButton.SetActive(feedbackMessage.Length>0);
	}

	public void RateAction()
	{
		RateOption(2);

		mainGroup.SetActive(false);
		thanksGroup.SetActive(true);
	}

	public void ConfirmThanksAction()
	{
		Hide();

		GiveReward();
	}

	private void Hide()
	{
		gameObject.SetActive(false);

		GUIController.instance.RemoveFromBakcQueue();
		GameController.Instance.removeBlurOnWindow();
	}

	private void GiveReward()
	{
		PlayerAmountController.Instance.PremiumAmount+=rewardHard;
	}


	/// <summary>
	/// From the thanks panel this only hides, without calling GiveReward; from any other panel it
	/// first records option 0.
	/// </summary>
	public void Close()
	{
		if (thanksGroup.activeSelf)
		{
			Hide();
		}
		else
		{
			RateOption(0);
			Hide();
		}
	}


}
