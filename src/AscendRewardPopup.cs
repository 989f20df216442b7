/*
 * Shows the reward earned by an ascend and pays it out. Show reads the pending reward (default
 * 100) and stage count (default 53) from player prefs, fills the race, tournament and league
 * labels from the stage count, and adds the window blur. GetReward credits the ascend currency,
 * plays the cash animation and closes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using MIVEFEN.Localization;

public class AscendRewardPopup : MonoBehaviour, IClose
{

    public LocalizedLabel rewardText;

    public LocalizedLabel congratulations;

    public LocalizedLabel GP_text;
    public LocalizedLabel tournamentText;

    public LocalizedLabel RacesText;

    public TextManager rewardValue;

    public Animation cashAnim;

    public MenuAnimPrefabAscendScript carAnim;


    private float reward;

    private int stageNumber;

	public void Show()
	{

        PlayerAmountController.Instance.ResetSoftValue();

        carAnim.Show();

		reward = PlayerPrefsController.GetFloat("Ascend_Reward", 100f);

        stageNumber = PlayerPrefsController.GetInt("Stages_to_Ascend", 53);

        congratulations.localizationId = string.Format("skills_resetgame_title");

        RacesText.localizationId = string.Format("gameoptions_statistics_race");


        RacesText.Refresh();

        RacesText.RefreshExplicit(stageNumber + " " + RacesText.text);


        tournamentText.Refresh("gameoptions_statistics_tournament");
        // The tournament count is stageNumber/5 minus ten for each completed 50 stages, using
        // integer division: 53 gives 10 - 10 = 0, and 73 gives 14 - 10 = 4.
        tournamentText.RefreshExplicit(((stageNumber / 5) - (stageNumber / 50) * 10).ToString() + " " + tournamentText.text);


        // The league index is stageNumber/50, so 53 selects main_league1_title.
        GP_text.localizationId = string.Format("main_league{0}_title", (stageNumber / 50));

        GP_text.Refresh();

        rewardText.localizationId = string.Format("skills_resetgame_description");


        rewardText.Refresh();

        rewardValue.SetText(string.Format("{0} {1}", "{0}", reward), IconIndex.Ascend);

		GameController.Instance.addBlurOnWindow();

		gameObject.SetActive(true);

	}

    public void Close()
    {

		GameController.Instance.removeBlurOnWindow();

		gameObject.SetActive(false);

        carAnim.Close();

        // Overwrites the stored reward with -10 whenever the popup closes, whether or not
        // GetReward was used.
        PlayerPrefsController.SetFloat("Ascend_Reward", -10f);

		GameController.Instance.starterPackManager.TryShowAscendStarterPack();
	}

    public void GetReward()
    {
        PlayerAmountController.Instance.AscendAmount += reward;
        // Run on the GameController, because Close deactivates this object and would stop it.
        GameController.Instance.StartCoroutine(PlayAnim());
        Close();
	}

    IEnumerator PlayAnim()
    {
        cashAnim.gameObject.SetActive(true);
        cashAnim.Play();
        // Hides the cash animation object after one full clip length.
        yield return new WaitForSeconds(cashAnim.clip.length);
        cashAnim.gameObject.SetActive(false);
	}


}
