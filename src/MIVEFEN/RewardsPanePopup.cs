/*
 * Lists tournament rewards in a popup, ordered by the place each reward starts from, and pairs
 * views with rewards by index after sorting.
 */
using System.Collections.Generic;
using UnityEngine;

using MIVEFEN.PlayFabPhotonPlugin;

namespace MIVEFEN
{
    public class RewardsPanePopup : MonoBehaviour, IClose
    {
        public TournamentRewardView[] rewardsView;

        public void Show(List<Reward> rewards)
        {
            GUIController.instance.AddToBackQueue(gameObject);
            gameObject.SetActive(true);
            UpdateRewards(rewards);
        }

        private void UpdateRewards(List<Reward> rewards) {
            // Sorts the caller's list in place. Rewards beyond the view count are not shown, and
            // views beyond the reward count keep their previous content.
            rewards.Sort(RewardSort);

            for (int i = 0; i < rewards.Count && i < rewardsView.Length; i++)
            {
                rewardsView[i].SetReward(rewards[i]);
            }
        }

        /// <summary>
        /// Orders by placeFrom ascending; equal places compare as 0.
        /// </summary>
        private int RewardSort(Reward x, Reward y) {
            if (x.placeFrom > y.placeFrom)
            {
                return 1;
            }
            else if (x.placeFrom < y.placeFrom) {
                return -1;
            }
            return 0;
        }

        public void Close()
        {
            GUIController.instance.RemoveFromBakcQueue();
            gameObject.SetActive(false);
        }
    }
}
