using UnityEngine;
using MIVEFEN.Localization;

/// <summary>
/// In-game league view: the current league's title and its ten tournament marks, the reached ones
/// shown and the current one animated.
/// </summary>
public class MenuCompetitionController : MonoBehaviour
{
    public LocalizedLabel leagueTitle;
    public GameObject[] tournaments;
    public Animation tournamentAnimation;

    /// <summary>
    /// league counts from 1.
    /// </summary>
    public void SetLeague(int league)
    {
        leagueTitle.localizationId = string.Format("main_league{0}_title", league);
        leagueTitle.Refresh();
    }

    /// <summary>
    /// stage is the tournament inside the league, 0 to 9.
    /// </summary>
    public void TournamentAnimation(int stage)
    {
        for (int i = 0; i < tournaments.Length; i++)
        {
            tournaments[i].SetActive(i <= stage);
        }
        tournamentAnimation.Play();
    }
}
