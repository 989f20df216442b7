/*
 * Drives the tournament button. SetState stores a state, fires the matching animator trigger, and
 * either starts a countdown in the label or shows "START NOW". A polling coroutine copies the
 * tournament manager's state into the button once a second, except InTournament, which it leaves
 * to the countdown timer. The Q, W and E keys set each state directly.
 */
using System.Collections;
using MIVEFEN.PlayFabPhotonPlugin;
using UnityEngine;
using UnityEngine.UI;


public class TournamentButtonController : MonoBehaviour {
    public Text buttonText;

    /// <summary>
    /// These are animator trigger parameter names, not text shown to the player.
    /// </summary>
    const string tournamentInactiveLabel = "Inactive";
    const string joinToTournamentLabel = "StartNow";
    const string inTournamentLabel = "Countdown";

    TournamentButtonState state;
    Coroutine timer;

    public Animator animationController;

    void Start() {
        StartCoroutine("StateCoroutine");
    }

    public void OnClick() {
        TournamentManager.OpenTournamentPopup();
    }

    public void SetState(TournamentButtonState newState, float time = 0) {
        state = newState;

        // A trigger stays set until a transition consumes it, so all three are cleared first to
        // leave only the new one pending.
        if (animationController.isInitialized) {
            animationController.ResetTrigger(tournamentInactiveLabel);
            animationController.ResetTrigger(joinToTournamentLabel);
            animationController.ResetTrigger(inTournamentLabel);
        }

        if (animationController.isActiveAndEnabled) {
            switch (newState) {
                case TournamentButtonState.TournamentInactive:
                    animationController.SetTrigger(tournamentInactiveLabel);
                    break;
                case TournamentButtonState.JoinToTournament:
                    animationController.SetTrigger(joinToTournamentLabel);
                    break;
                case TournamentButtonState.InTournament:
                    animationController.SetTrigger(inTournamentLabel);
                    break;
                default:
                    break;
            }
        }

        // Only one countdown runs at a time, so any older timer is stopped before the new one
        // starts. A time of 0 or less shows the start label instead.
        if (time>0) {
            if (timer != null) StopCoroutine(timer);
            timer = StartCoroutine(Timer(time));
        } else {
            buttonText.text = "START NOW";
        }
    }

    IEnumerator Timer(float time) {
        float startTime = Time.realtimeSinceStartup;

        // Remaining time is time minus elapsed real time. For example, 60 with 15 elapsed shows
        // 45. Real time keeps counting while timeScale is 0. It ends once the player is out of the
        // tournament, so it cannot overwrite the start label.
        while (Time.realtimeSinceStartup - startTime < time && TournamentManager.GetButtonState() == TournamentButtonState.InTournament) {
            float currentTime = time - Time.realtimeSinceStartup + startTime;
            buttonText.text = TournamentManager.GetTimeText(currentTime);
            yield return null;
        }
    }

    void OnGUI() {
        // The shortcuts pass no time, so each one also sets the label to START NOW.
        if (Input.GetKeyDown(KeyCode.Q)) {
            SetState(TournamentButtonState.TournamentInactive);
        }

        if (Input.GetKeyDown(KeyCode.W)) {
            SetState(TournamentButtonState.JoinToTournament);
        }

        if (Input.GetKeyDown(KeyCode.E)) {
            SetState(TournamentButtonState.InTournament);
        }
    }

    public void SetParticleActive(bool value) {
        if (value) {
            // No time is passed here, so even InTournament shows START NOW until a caller supplies
            // a countdown.
            SetState(TournamentManager.GetButtonState());
        } else {
            SetState(TournamentButtonState.TournamentInactive);
        }
    }

    public void SetActive(bool value) {
        gameObject.SetActive(value);
        // The stored state is reapplied so the animator gets its trigger again. Triggers are
        // skipped while the object is inactive, because isActiveAndEnabled is false then.
        SetState(state);
    }

    IEnumerator StateCoroutine() {
        while (true) {
            yield return new WaitForSeconds(1f);

            TournamentButtonState tournamentState = TournamentManager.GetButtonState();

            // InTournament is skipped because SetState without a time would replace the running
            // countdown text with START NOW.
            if (tournamentState != TournamentButtonState.InTournament) {
                SetState(tournamentState);
            }
        }
    }
}
