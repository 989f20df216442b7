/*
 * Shows the popup before a tournament starts: the goal description, the first three place rewards,
 * a timer, and a button coloured by whether the tournament is open. Show stores the open flag
 * first, because the button sprite and TimeTextId both depend on it. It then calls the base Init
 * before SetRewards and SetDescription, which read the tournament. Starting goes through a
 * confirmation popup: StartTournament opens it only when the tournament is open, Ascend starts the
 * tournament and closes, and CancelAscend hides it.
 */
using System.Collections.Generic;
using MIVEFEN.PlayFabPhotonPlugin;
using MIVEFEN.Localization;
using UnityEngine;
using UnityEngine.UI;

public class StartTournamentPopup : TournamentPopup {


	public TournamentRewardView[] rewardsView;
	public GameObject ascendPopup;
      public MenuAnimPrefabTournamentRaceTunelScript tunelAnim;
      public MenuAnimTournamentRaceScript raceAnim;

	public LocalizedLabel descriptionText;
	public Image button;

	private bool tournamentOpen = false;

	/// <summary>
	/// Switches the timer label between the start countdown text and the inactive text.
	/// </summary>
	protected override string TimeTextId { get { return tournamentOpen ? "tournament_start_timer" : "tournament_inactive_timer"; } }

	public void Show (Tournament tournament, float startTime, bool tournamentOpen) {
		this.tournamentOpen = tournamentOpen;
		button.sprite = tournamentOpen ? SpriteHolder.instance.greenButtonSprite : SpriteHolder.instance.grayButtonSprite;
		gameObject.SetActive (true);
        
        tunelAnim.activateAnim(false);
        raceAnim.activateAnim(false);
		Init (tournament, startTime, true);
		SetRewards ();
		ascendPopup.SetActive (false);

		SetDescription();
	}

	void SetDescription() {
		// Each known competition key maps to its own goal text; any other key leaves the
		// description empty.
		if (tournament.competitionKey == TournamentManager.stageKey) {
			descriptionText.Refresh("tournament_start_description_goal_1");
		} else if (tournament.competitionKey == TournamentManager.softKey) {
			descriptionText.Refresh("tournament_start_description_goal_2");
		} else if (tournament.competitionKey == TournamentManager.cardKey) {
			descriptionText.Refresh("tournament_start_description_goal_3");
		} else{
			descriptionText.RefreshExplicit(string.Empty);
		}
	}

	void SetRewards () {
		// Needs at least three views, one per top place.
		if (rewardsView.Length > 2) {
			List<Reward> rewards = GetRewards ((int)tournament.rangeValue);
			// Rewards are matched by a range covering a single place, 0 to 2. A place with no
			// matching entry keeps whatever its view showed before.
			int index = rewards.FindIndex(x => x.placeFrom == 0 && x.placeTo == 0);
			if (index >= 0)
				rewardsView[0].SetReward(rewards[index]);

			index = rewards.FindIndex(x => x.placeFrom == 1 && x.placeTo == 1);
			if (index >= 0)
				rewardsView[1].SetReward(rewards[index]);

			index = rewards.FindIndex(x => x.placeFrom == 2 && x.placeTo == 2);
			if (index >= 0)
				rewardsView[2].SetReward(rewards[index]);
		}
	}

	public void ShowAllRewards () {
		// The full list uses MaxRace divided by 50 as the range (race 120 gives 2) rather than the
		// tournament's rangeValue.
		GUIController.instance.rewardsPanePopup.Show (GetRewards (PlayerDataController.MaxRace / 50));
	}

	public void StartTournament () {
		if (tournamentOpen)
			ascendPopup.SetActive (true);
	}

	public void Ascend () {
		TournamentManager.StartTournament ();
		Close ();

	}

	public void CancelAscend () {
		ascendPopup.SetActive (false);
	}

	public override void Close () {
		base.Close ();
        // Stops both menu animations and turns the particles back on for the starter pack and
        // tournament buttons.
        raceAnim.deactivateAnim();
        tunelAnim.deactivateAnim();
        GUIController.instance.starterPackButton.ActiveParticles (true);
		GUIController.instance.tournamentButton.SetParticleActive (true);
	}
}
