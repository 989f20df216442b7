/*
 * Shows a running tournament. Show resets the state, requests the leaderboard and picks a goal
 * text from the competition key. When the leaderboard arrives, five slots are filled and the prize
 * for the player's position is found. FinishTournament claims that prize, and on success the
 * finish popup opens. When the timer expires the tournament is finished and the popup closes.
 * Close stops the animations and turns the menu buttons' particles back on.
 */
using System;
using System.Collections.Generic;
using MIVEFEN.PlayFabPhotonPlugin;
using UnityEngine;
using MIVEFEN.Localization;

public class ActiveTournamentPopup : TournamentPopup
{
    protected override string TimeTextId
    {
        get { return "tournament_active_timer"; }
    }

    public FriendElement[] leaderboardPlayers;
    public TournamentRewardView reward;
    public GameObject finishTournament;

    public GameObject timeTextObject;

    public GameObject userList;
    public GameObject loadingText;

    public MenuAnimPrefabTournamentRaceTunelScript tunelAnim;

    public LocalizedLabel competitionDesc;
    public MenuAnimTournamentRaceScript raceAnim;

    private int currentPosition;
    private Reward currentReward;

    /// <summary>
    /// Resetting currentPosition and currentReward means that a failed or player-less leaderboard
    /// leaves nothing from an earlier show. loadingText stays on until a result arrives, and
    /// FinishTournament uses it as a busy flag.
    /// </summary>
    public void Show(Tournament tournament, float timeToEnd)
    {
        gameObject.SetActive(true);
        tunelAnim.activateAnim(false);
        raceAnim.activateAnim(false);

        userList.SetActive(false);
        loadingText.SetActive(true);
        currentPosition = -1;
        currentReward = new Reward() { prizes = new List<Prize>() };
        Init(tournament, timeToEnd, !tournament.rewarded);
        TournamentManager.GetTournament(GetTournamentResult);
        ShowFinishTournament(tournament.rewarded);
        if (tournament.competitionKey == TournamentManager.stageKey)
        {
               competitionDesc.Refresh("tournament_active_goal_1");
        }
        else if (tournament.competitionKey == TournamentManager.softKey)
        {
            competitionDesc.Refresh("tournament_active_goal_2");
        }
        else if (tournament.competitionKey == TournamentManager.cardKey)
        {
             competitionDesc.Refresh("tournament_active_goal_3");
        }
        else
        {
            competitionDesc.RefreshExplicit(string.Empty);
        }
        
    }

    /// <summary>
    /// A null list means the request failed; the fail popup's button closes this popup.
    /// </summary>
    private void GetTournamentResult(List<UserLeaderboardData> userList)
    {
        if (userList != null)
        {
            UpdateWindow(userList);
            this.userList.SetActive(true);
            loadingText.SetActive(false);
        }
        else
        {
            loadingText.SetActive(false);
            GUIController.instance.failPopup.Show(LocalizationManager.GetText("connection_toserver_fail"), "OK", Close);
        }
    }

    /// <summary>
    /// Fills five slots: the top three, then either places 4 and 5 or the row above the player and
    /// the player. If the player is not in the list, nothing changes and currentReward stays the
    /// empty reward set by Show.
    /// </summary>
    void UpdateWindow(List<UserLeaderboardData> userList)
    {
        int userIndex = userList.FindIndex(x => x.playFabId == PlayFabAuthentication.PlayFabId);
        if (userIndex >= 0)
        {
            currentPosition = userList[userIndex].position;
            //De los 3 primeros (en orden)
            for (int i = 0; i < 3 && i < userList.Count; i++)
            {
                UpdateFriendElement(i, userList[i]);
            }
            // Only when the player is past place 5 in a list longer than 5 do slots 3 and 4 show
            // the row above the player and the player.
            if (userList.Count > 5 && userIndex > 4)
            {
                UpdateFriendElement(3, userList[userIndex - 1]);
                // If the row above ties with the player, the loop walks from userIndex-2 down to
                // index 3 and overwrites slot 3 at every row whose position differs. Slot 3 ends
                // up holding the lowest such index.
                if (userList[userIndex - 1].position == userList[userIndex].position)
                {
                    for (int i = userIndex-2;i > 2; i--)
                    {
                        if (userList[i].position != userList[userIndex].position)
                        {
                            UpdateFriendElement(3, userList[i]);
                        }
                    }
                }
                UpdateFriendElement(4, userList[userIndex]);
            }
            else
            {
                for (int i = 3; i < userList.Count && i < 5; i++)
                {
                    UpdateFriendElement(i, userList[i]);
                }
            }
            // Shows slots with leaderboard entries and hides slots beyond them.
            for (int i = 0; i < leaderboardPlayers.Length; i++)
            {
                // Slots beyond the list length are hidden, so a three-entry list shows only three
                // rows.
                leaderboardPlayers[i].gameObject.SetActive(i < userList.Count);
            }
            var rewards = GetRewards((int) tournament.rangeValue);
            // Prize ranges are inclusive at both ends: position 4 matches a range of placeFrom 3
            // and placeTo 5.
            int rewardIndex = rewards.FindIndex(x => userList[userIndex].position >= x.placeFrom && userList[userIndex].position <= x.placeTo);
            if (rewardIndex >= 0)
            {
                currentReward = rewards[rewardIndex];
                reward.SetReward(currentReward);
            }
        }
    }

    void UpdateFriendElement(int index, UserLeaderboardData userData)
    {
        if (index >= 0 && index < leaderboardPlayers.Length)
        {
            // Positions are zero-based, so position 0 is shown as 1. Scores in the soft-currency
            // competition are formatted through BigNumber.
            leaderboardPlayers[index].Number = userData.position + 1;
            leaderboardPlayers[index].FriendName = userData.displayName;
            if (tournament.competitionKey == TournamentManager.softKey)
            {
                leaderboardPlayers[index].Score = new BigNumber(userData.value).GetAmount();
            }
            else
            {
                leaderboardPlayers[index].Score = userData.value.ToString();
            }
        }
    }

    /// <summary>
    /// Runs when the countdown ends: the tournament is finished and the popup closed without
    /// claiming.
    /// </summary>
    protected override void EntTimeAction()
    {
        TournamentManager.FinishTournament();
        Close();
    }

    private void ShowFinishTournament(bool show)
    {
        timeTextObject.SetActive(!show);
        finishTournament.SetActive(show);
    }

    public void ShowRewards()
    {
        GUIController.instance.rewardsPanePopup.Show(GetRewards((int) tournament.rangeValue));
    }

    /// <summary>
    /// Claims the reward for currentPosition once the leaderboard has loaded. A player missing from
    /// it claims with -1, which matches no prize.
    /// </summary>
    public void FinishTournament()
    {
        // While the leaderboard or a claim request is pending, the loading text is visible and
        // further taps are ignored.
        if (loadingText.activeSelf)
        {
            return;
        }
        finishTournament.SetActive(false);
        userList.SetActive(false);
        loadingText.SetActive(true);
        TournamentManager.CollectReward(currentPosition, CollectRewardResult);
    }

    /// <summary>
    /// On success the finish popup receives the position and prize found by UpdateWindow.
    /// </summary>
    private void CollectRewardResult(bool obj)
    {
        if (obj)
        {
            Close();
            GUIController.instance.finishTournamentPopup.Show(currentPosition, currentReward);
        }
        else
        {
            GUIController.instance.failPopup.Show(LocalizationManager.GetText("connection_toserver_fail"), "OK", Close);
        }
    }

    public override void Close()
    {
        base.Close();
        raceAnim.deactivateAnim();
        tunelAnim.deactivateAnim();
        GUIController.instance.starterPackButton.ActiveParticles(true);
        GUIController.instance.tournamentButton.SetParticleActive(true);
    }
}
