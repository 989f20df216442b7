/*
 * Configures the rater base with delegates for the session number, the win-stage values and a
 * fixed 10, plus a gate and a show action.
 */
using MIVEFEN.Rater.Standard;
using UnityEngine;

public class StandardRater : StandardRaterBase<StandardRater>
{
	public int winStages;
	
	public override void Init()
	{
		winStages = 1;
		// The lambdas read winStages at call time, so the reset in ShowRaterWindow is seen by
		// later checks.
		Init(() => AdRewardController.Instance.GetSessionNumber(),() => winStages,() => winStages, ()=> 10, () => CanShowRaterWindow(),
			() => ShowRaterWindow());
	}

	private bool CanShowRaterWindow()
	{
		// Once the ShowRater preference is true, the window is not offered again.
		if (PlayerPrefsController.GetBool("ShowRater", false))
		{
			return false;
		}
		return true;
	}

	private void ShowRaterWindow()
	{
		// Counts how many times the rater has been shown, persisting the incremented total.
		int currentCount = PlayerPrefsController.GetInt("ShowRaterCount", 0);
		currentCount++;
		PlayerPrefsController.SetInt("ShowRaterCount", currentCount);
		winStages = 1;

		GUIController.instance.ShowRater(RaterWindowVariant);
	}
}
