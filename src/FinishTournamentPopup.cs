/*
 * Shows the player's tournament finishing place and reward. Show starts the tunnel and race
 * animations and fills the window; Close stops them and turns the starter pack and tournament
 * button particles back on. ClaimReward applies every prize by its name code to player amounts,
 * perks or random blueprints, calls TournamentManager.PlayerRewarded, then closes.
 */
using DG.Tweening;
using MIVEFEN.PlayFabPhotonPlugin;
using UnityEngine;
using UnityEngine.UI;

public class FinishTournamentPopup : MonoBehaviour, IClose
{
    public TournamentRewardView rewardView;
    public Image positionImage;
    public Text positionText;
    public MenuAnimPrefabTournamentRaceTunelScript tunelAnim;
    public MenuAnimTournamentRaceScript raceAnim;
    public Animation collectAnim;    
    public Animation hardAnim;

    /// <summary>
    /// Zero-based: 0 is first place.
    /// </summary>
    private int position;
    /// <summary>
    /// Held from Show so ClaimReward applies the same prizes that were displayed.
    /// </summary>
    private Reward reward;

    public void Show(int position, Reward reward)
    {
        GUIController.instance.AddToBackQueue(gameObject);
        tunelAnim.activateAnim(true);
        raceAnim.activateAnim(true);
        gameObject.SetActive(true);
        this.position = position;
        this.reward = reward;
        UpdateWindow();
    }

    private void UpdateWindow()
    {
        switch (position)
        {
            case 0:
                positionImage.sprite = GUIController.instance.firstPlaceIcon;
                positionText.gameObject.SetActive(false);
                break;
            case 1:
                positionImage.sprite = GUIController.instance.secondPlaceIcon;
                positionText.gameObject.SetActive(false);
                break;
            case 2:
                positionImage.sprite = GUIController.instance.thirdPlaceIcon;
                positionText.gameObject.SetActive(false);
                break;
            // Places after third use a text icon; example: position 4 shows "5th".
            default:
                positionImage.sprite = GUIController.instance.textPlaceIcon;
                positionText.gameObject.SetActive(true);
                string str = (position + 1).ToString();
                str += "th";
                positionText.text = str;
                break;
        }
        rewardView.SetReward(reward);
    }

    public void Close()
    {
        GUIController.instance.RemoveFromBakcQueue();
        raceAnim.deactivateAnim();
        tunelAnim.deactivateAnim();
        gameObject.SetActive(false);
        GUIController.instance.starterPackButton.ActiveParticles(true);
        GUIController.instance.tournamentButton.SetParticleActive(true);
    }

    public void ClaimReward()
    {
        for (int i = 0; i < reward.prizes.Count; ++i)
        {
            // Short and long codes have the same effect: b/blueprint, p/premium, c/collect,
            // cc/cash_case, nb/nitro_burst. Only p and c play hardAnim or collectAnim, and unknown
            // names are skipped.
            switch (reward.prizes[i].name)
            {
                case "b":
                    SetBlueprints(reward.prizes[i].count);
                    break;
                case "p":
                    PlayerAmountController.Instance.PremiumAmount += reward.prizes[i].count;
                    hardAnim.Play();                    
                    break;
                case "c":
                    PlayerAmountController.Instance.CollectAmount += reward.prizes[i].count;
                    collectAnim.Play();                    
                    break;
                case "cc":
                    PerkManager.Instance.Add(PerkType.Soft, reward.prizes[i].count);                    
                    break;
                case "nb":
                    PerkManager.Instance.Add(PerkType.CriticalNitro, reward.prizes[i].count);                    
                    break;
                case "blueprint":
                    SetBlueprints(reward.prizes[i].count);
                    break;
                case "premium":
                    PlayerAmountController.Instance.PremiumAmount += reward.prizes[i].count;                    
                    break;
                case "collect":
                    PlayerAmountController.Instance.CollectAmount += reward.prizes[i].count;                    
                    break;
                case "cash_case":
                    PerkManager.Instance.Add(PerkType.Soft, reward.prizes[i].count);                    
                    break;
                case "nitro_burst":
                    PerkManager.Instance.Add(PerkType.CriticalNitro, reward.prizes[i].count);                    
                    break;
            }
        }
        // Called once after every prize has been applied.
        TournamentManager.PlayerRewarded();
        Close();
    }

    private void SetBlueprints(int count)
    {
        // Draws count random blueprint ids and plays one animation for all of them; a count of 0
        // passes an empty array.
        int[] bluemprints = new int[count];
        for (int j = 0; j < count; ++j)
        {
            bluemprints[j] = CarBlueprintsController.Instance.RandomBlueprintReward();
        }
        GUIController.instance.PlayBlueprintPerkAnim(bluemprints);
    }
}
