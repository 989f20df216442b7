using System.Collections.Generic;
using UnityEngine;
using MIVEFEN.Localization;

/// <summary>
/// Friends leaderboard: the player and the PlayFab friends ranked by league, then tournament, one
/// FriendElement row each, with the player's own rank shown in playerElement.
/// </summary>
public class LeaderboardsController : MonoBehaviour, IClose
{
    public GameObject friendPrefab;
    public Transform content;
    public FriendElement playerElement;

    private List<FriendElement> rows = new List<FriendElement>();

    public void Show()
    {
        gameObject.SetActive(true);
        GUIController.instance.AddToBackQueue(gameObject);
        Refresh();
    }

    public void Close()
    {
        gameObject.SetActive(false);
        GUIController.instance.RemoveFromBakcQueue();
    }

    public void InviteFriends()
    {
        SocialMedia.InviteFacebookFriends();
    }

    private void Refresh()
    {
        for (int i = 0; i < rows.Count; i++)
        {
            Destroy(rows[i].gameObject);
        }
        rows.Clear();

        // GetFriends returns the list already sorted, with the player added as one entry.
        List<PlayfabManager.FacebookFriendData> friends = PlayfabManager.Instance.GetFriends();
        for (int i = 0; i < friends.Count; i++)
        {
            FriendElement row = Instantiate(friendPrefab, content).GetComponent<FriendElement>();
            SetRow(row, i + 1, friends[i]);
            rows.Add(row);
            if (friends[i].name == SocialMedia.FacebookName && friends[i].avatar == SocialMedia.Avatar)
            {
                SetRow(playerElement, i + 1, friends[i]);
            }
        }
    }

    /// <summary>
    /// Score reads like the account popups, e.g. "<league 3 title>, Tournament 5".
    /// </summary>
    private void SetRow(FriendElement row, int rank, PlayfabManager.FacebookFriendData friend)
    {
        row.Number = rank;
        row.FriendName = friend.name;
        row.Score = LocalizationManager.GetText(string.Format("main_league{0}_title", friend.maxGP)) + ", Tournament " + friend.maxTournament;
    }
}
