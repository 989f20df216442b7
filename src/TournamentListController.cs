using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The ten tournament marks of one league row. Finished tournaments show the green sprite; the
/// current one plays its animation.
/// </summary>
public class TournamentListController : MonoBehaviour
{
    [Serializable]
    public class TournamentItem
    {
        public Image icon;
        public Animation animation;
    }

    public List<TournamentItem> tournamentsList;
    public Sprite greenSprite;
    public Sprite blueSprite;

    /// <summary>
    /// Marks 0 to last green and the rest blue; -1 leaves all blue.
    /// </summary>
    public void setGreen(int last)
    {
        for (int i = 0; i < tournamentsList.Count; i++)
        {
            tournamentsList[i].icon.sprite = i <= last ? greenSprite : blueSprite;
        }
    }
}
