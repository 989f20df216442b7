/*
 * Base class for tournament popups. Init adds the popup to the GUI back queue, stores the
 * tournament, and can start a countdown that rewrites timeText every frame using the subclass's
 * TimeTextId. When the time runs out, EntTimeAction closes the popup and reinitializes the
 * tournament manager.
 */
using System.Collections;
using System.Collections.Generic;
using MIVEFEN.Localization;
using MIVEFEN.PlayFabPhotonPlugin;
using UnityEngine;

public class TournamentPopup : MonoBehaviour, IClose {
    public LocalizedLabel timeText;

    protected Tournament tournament;

    private float startTime;

    protected void Init(Tournament tournament, float timeToEnd, bool showTime = true) {
        GUIController.instance.AddToBackQueue(gameObject);
        this.tournament = tournament;
        startTime = Time.realtimeSinceStartup;

        if (showTime) {
            StopCoroutine("UpdateTime");
            StartCoroutine(UpdateTime(timeToEnd));
        }
    }

    protected virtual string TimeTextId {
        get {
            // Subclasses override this to give their localization key, and the base returns an
            // empty id.
            return string.Empty;
        }
    }

    protected List<Reward> GetRewards(int value) {
        return tournament.GetRewards(value);
    }

    protected virtual void EntTimeAction() {
        Close();
        TournamentManager.Init();
    }

    public virtual void Close() {
        GUIController.instance.RemoveFromBakcQueue();
        StopCoroutine("UpdateTime");
        gameObject.SetActive(false);
    }

    IEnumerator UpdateTime(float timeToEnd) {
        // Elapsed time counts from the startTime set in Init, so 120 seconds to end with 30
        // elapsed shows 90. Real time keeps running while timeScale is 0.
        float timeDelta = Time.realtimeSinceStartup - startTime;

        while (timeDelta < timeToEnd) {
            timeText.Refresh(TimeTextId, new string[] { TournamentManager.GetTimeText(timeToEnd - timeDelta) });
            yield return null;
            timeDelta = Time.realtimeSinceStartup - startTime;
        }

        EntTimeAction();
    }
}
