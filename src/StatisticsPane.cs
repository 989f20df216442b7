/*
 * Fills a statistics panel with current bonuses, best progress and lifetime counters when it is
 * shown. Show fills each group, adds the panel to the GUI back queue and sets the league name.
 * Close stops the play time coroutine, hides the panel and pops the back queue. Play time runs
 * from the player's start time to the server time and is redrawn once per second by TimeCount.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using MIVEFEN.Localization;

public class StatisticsPane : MonoBehaviour, IClose {
	public Text carUpgradesText;
	public Text performanceMultiplierText;
	public Text goldMultiplierText;
	public Text criticalBoostText;
	public Text gpText;

	public Text tournamentText;
	public Text raceText;
	public Text highestPerformance;
	public Text highestGoldtext;
	public Text driversBeatenText;
	public Text bossesBeatenText;
	public Text totalAscendsText;
	public Text totalClicksText;
	public Text cardsCollectedText;
	public Text ascendCollection;
	public Text playTimeText;
	public Text totalCriticalBoosText;
	public LocalizedLabel GPName;
    private void SetGPName() {
        // Leagues span 50 races: after the increment, race 50 gives league 1 and race 51 gives
        // league 2.
        int gpCount = ((PlayerDataController.MaxRace - 1) / 50);
        gpCount++;
        string textId = string.Format("main_league{0}_title", gpCount);
        GPName.localizationId = textId;
        GPName.Refresh();

    }
    public void Show () {
		gameObject.SetActive (true);
		SetCurrentStatistics ();
		SetBestRideStatistics ();
		SetLifeTimeStatistics ();
		GUIController.instance.AddToBackQueue (gameObject);
        SetGPName();
    }

	public void Close () {
		StopCoroutine ("TimeCount");
		gameObject.SetActive (false);
		GUIController.instance.RemoveFromBakcQueue ();
	}

	void SetCurrentStatistics () {
		// The chance is shown as summed, without scaling, unlike the gold and performance values,
		// which are multiplied by 100.
		float percent = StartParametersManager.GetCriticalNitroChance ()
		                + BasicUpgradeSkillsManager.GetAllBonus(BasicUpgradeSkillBonusType.CriticalNitroChance);
		criticalBoostText.text = string.Format("{0}%", percent.ToString());

		carUpgradesText.text = BasicUpgradeParametersDataController.GetAllLevelsSum().ToString();

		// Both gold bonuses are fractions added together; 0.35 shows as 35%.
		float goldMultiplier = AscendManager.GetSoftBonus() + BasicUpgradeSkillsManager.GetAllBonus(BasicUpgradeSkillBonusType.GoldDropped);
		goldMultiplierText.text = string.Format("{0}%", (goldMultiplier*100f).ToString());

		float performanceMultiplier = BasicUpgradeSkillsManager.GetAllBonus(BasicUpgradeSkillBonusType.AllPerformance)*100f;
		performanceMultiplierText.text = string.Format("{0}%", performanceMultiplier.ToString());            
	}

	void SetBestRideStatistics()
	{
        int currentTour;
       // Tours have five races and cycle from 1 to 10: race 37 gives ((36/5)%10)+1 = 8, and race
       // 51 wraps back to 1.
       currentTour= (((PlayerDataController.MaxRace - 1) / 5) % 10)+1;
        // Opening the panel also raises the player's MaxTournament when the computed tour is
        // higher.
        if (currentTour > PlayerDataController.MaxTournament)
            PlayerDataController.MaxTournament = currentTour;
        tournamentText.text = currentTour.ToString();

	  // Race within the tour, 1 to 5: race 37 gives 2.
	  raceText.text = (((PlayerDataController.MaxRace - 1) % 5)+1).ToString();

		DateTime currTime = PlayfabManager.Instance.ServerTime;
		TimeSpan timeSpan = currTime - PlayerDataController.GetStartTime();
		// Days, hours, minutes and seconds are each padded to two digits, for example 01:05:09:30.
		playTimeText.text = string.Format("{0}:{1}:{2}:{3}",
			timeSpan.Days.ToString("D2"),
			timeSpan.Hours.ToString("D2"),
			timeSpan.Minutes.ToString("D2"),
			timeSpan.Seconds.ToString("D2"));
		// Started by name so that Close can stop it with StopCoroutine and the same string.
		StartCoroutine ("TimeCount");
	}

	IEnumerator TimeCount () {
		// Loops until Close stops it or the object is deactivated.
		while (true) {
			DateTime currTime = PlayfabManager.Instance.ServerTime;
			TimeSpan timeSpan = currTime - PlayerDataController.GetStartTime();
			playTimeText.text = string.Format("{0}:{1}:{2}:{3}",
				timeSpan.Days.ToString("D2"),
				timeSpan.Hours.ToString("D2"),
				timeSpan.Minutes.ToString("D2"),
				timeSpan.Seconds.ToString("D2"));
			yield return new WaitForSeconds (1);
		}
	}

	void SetLifeTimeStatistics () {
		highestGoldtext.text = PlayerAmountController.Instance.SoftAmountMax.GetAmount();
		highestPerformance.text = PlayerGearScoreController.GearScoreAmountMax.GetAmount(); 

		driversBeatenText.text = PlayerDataController.DefeatedOpponents.ToString ();
		bossesBeatenText.text = PlayerDataController.DefeatedBosses.ToString ();
		totalAscendsText.text = PlayerDataController.AscendsCount.ToString();
		totalClicksText.text = PlayerDataController.TapCount.ToString ();
		cardsCollectedText.text = CardManager.Instance.GetAllCardsCount ().ToString ();
		ascendCollection.text = PlayerAmountController.Instance.AscendAmountMax.GetAmount ();
        totalCriticalBoosText.text = PlayerDataController.TotalBoostCount.ToString();
	}
}
