using UnityEngine;
using UnityEngine.UI;
using MIVEFEN.Localization;

/// <summary>
/// One row of the competition panel for league leagueIndex (0-based; 50 stages a league, 5 a
/// tournament). Refresh shows the current stage's progress: earlier leagues dimmed and all green,
/// the current one with its arrow and running tournament, later ones blue.
/// </summary>
public class LeagueController : MonoBehaviour
{
    public int leagueIndex;
    public LocalizedLabel title;
    public CanvasGroup group;
    public Image button;
    public GameObject currentProgressArrow;
    public Animation leagueAnimations;
    public TournamentListController listController;

    public void Init()
    {
        title.localizationId = string.Format("main_league{0}_title", leagueIndex + 1);
        title.Refresh();
    }

    public void Refresh()
    {
        int stage = StagesDataController.LoadCurrentStageNumber();
        int currentLeague = (stage - 1) / 50;
        int currentTournament = (stage - 1) / 5 % 10;

        group.alpha = 1;
        currentProgressArrow.SetActive(leagueIndex == currentLeague);
        if (leagueIndex < currentLeague)
        {
            setAlphaToHalf();
            listController.setGreen(9);
        }
        else if (leagueIndex == currentLeague)
        {
            listController.setGreen(currentTournament - 1);
            listController.tournamentsList[currentTournament].animation.Play();
        }
        else
        {
            listController.setGreen(-1);
        }
        RefreshButton();
    }

    /// <summary>
    /// Green for a league reached so far, gray for a later one.
    /// </summary>
    public void RefreshButton()
    {
        bool reached = leagueIndex <= (StagesDataController.LoadCurrentStageNumber() - 1) / 50;
        button.sprite = reached ? SpriteHolder.instance.greenButtonSprite : SpriteHolder.instance.grayButtonSprite;
    }

    public void setAlphaToHalf()
    {
        group.alpha = 0.5f;
    }
}
