/*
 * Drives a full-screen league list panel. Init builds twenty league rows from a template into
 * leagueList and hides the panel, so it must run before Show, which refreshes every row. Show and
 * Close are mirror sequences: each registers or unregisters with GUIController's back queue and
 * full-screen count, toggles ProgressBarController's BlockAnimation and slides the panel over 0.5
 * s. Show disables the main camera 0.6 s later and hides lockers 0.35 s later. NewLeagueAnimation
 * scrolls to and animates the step from a finished league to the next one.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using MIVEFEN;

public class CompetitionController : MonoBehaviour, IClose, IGuiControl
{
    /// <summary>
    /// Filled by Init in index order, so leagueList[i].leagueIndex equals i; RefreshList and
    /// NewLeagueCoro index straight into it.
    /// </summary>
    private List<LeagueController> leagueList;
    public Transform content;
    public GameObject template;

    private RectTransform rectTransform;
    public GameObject bestArrow;
    public GameObject progressArrow;

    private void Awake()
    {
        rectTransform = GetComponent<RectTransform>();        
    }

    public void Init()
    {
        if (leagueList == null)
        {
            leagueList = new List<LeagueController>();
        }
        else
        {
            // Only the references are dropped here; rows already under content are not destroyed
            // by this method.
            leagueList.Clear();
        }

        for (int i = 0; i < 20; ++i)
        {
            GameObject newLeague = Instantiate(template, content);
            // Each copy is activated explicitly, so the copies show whatever the template's own
            // active state is.
            newLeague.SetActive(true);
            LeagueController controller = newLeague.GetComponent<LeagueController>();
            controller.leagueIndex = i;
            controller.Init();
            leagueList.Add(controller);
        }
        // The panel is left inactive after building, so it appears only through Show.
        gameObject.SetActive(false);
    }

    public void OnHide()
    {
        progressArrow.SetActive(false);
        MainCam.instance.EnableCamera();
        // Cancels a HideCam still pending from OnShow, so closing within 0.6 s of opening does not
        // disable the camera after the panel has gone.
        CancelInvoke("HideCam");
    }

    private void HideCam()
    {
        MainCam.instance.DisableCamera();
    }

    public void OnShow()
    {
        // The 0.6 s delay falls after the 0.5 s slide to Y 0 started in Show has finished.
        Invoke("HideCam", 0.6f);
    }

    public void Show()
    {
        GUIController.instance.WillShowFullScreenWindow();
        progressArrow.SetActive(true);
        OnShow();
        ProgressBarController.instance.BlockAnimation = true;
        GUIController.instance.AddToBackQueue(gameObject);
        gameObject.SetActive(true);
        RefreshList();
        // Killing tweens and the string-started Hide coroutine cancels a Close still in progress,
        // so its delayed SetActive(false) cannot hide the reopened panel.
        rectTransform.DOKill();
        StopCoroutine("Hide");
        rectTransform.DOLocalMoveY(0, 0.5f);
        StartCoroutine("HideLockers");
        GameController.Instance.AddFullScreenWindow();
    }

    private IEnumerator HideLockers()
    {       
        yield return new WaitForSeconds(0.35f);
        MenuPanel.instance.lockerController.HideLockers();
    }

    public void NewLeagueAnimation(int finishedLeague)
    {
        StartCoroutine(NewLeagueCoro(finishedLeague));
    }


    private IEnumerator NewLeagueCoro(int finishedLeague)
    {
        yield return new WaitForSeconds(0.5f);
        // finishedLeague is treated as one-based: row finishedLeague - 1 gets the deactivation and
        // row finishedLeague the activation. Example with 20 rows and finishedLeague 3: rows 0 and
        // 1 fade to half alpha, content moves to Y 900, row 2 deactivates, row 3 activates.
        if(finishedLeague < leagueList.Count - 1)
        {
            for(int i = 0; i < finishedLeague - 1; ++i)
            {
                leagueList[i].setAlphaToHalf();
            }

            // Each row accounts for 450 units of scroll, so the finished league's row is brought
            // into view.
            content.localPosition = new Vector3(0, 450 * (finishedLeague - 1), 0);
            leagueList[finishedLeague - 1].RefreshButton();
            leagueList[finishedLeague - 1].listController.setGreen(9);
            leagueList[finishedLeague - 1].currentProgressArrow.SetActive(false);
            leagueList[finishedLeague - 1].listController.tournamentsList[9].animation.Stop();
            leagueList[finishedLeague - 1].leagueAnimations.Play("LeagueDeactivaion");
            leagueList[finishedLeague].leagueAnimations.Play("LeagueActivaion");
            leagueList[finishedLeague].listController.tournamentsList[0].animation.Play();
        }
    }

    public void Close()
    {
        GUIController.instance.WillHideFullScreenWindow();
        OnHide();
        ProgressBarController.instance.BlockAnimation = false;
        GUIController.instance.RemoveFromBakcQueue();
        rectTransform.DOKill();
        // Slides up by the main canvas height over 0.5 s, matching the wait in Hide.
        rectTransform.DOLocalMoveY(GUIController.instance.mainCanvas.rect.height, 0.5f);
        StartCoroutine("Hide");
        MenuPanel.instance.SetLockers();
        GameController.Instance.RemoveFullScreenWindow();
        bestArrow.SetActive(false);
    }

    private IEnumerator Hide()
    {
        // Waits as long as the slide-out before deactivating, so the tween finishes on screen.
        yield return new WaitForSeconds(0.5f);
        gameObject.SetActive(false);
    }

    private void RefreshList()
    {      
        for (int i = 0; i < leagueList.Count; ++i)
        {
            leagueList[i].Refresh();
        }
    }
}
