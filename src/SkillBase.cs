/*
 * Drives one skill button through a work phase and then a cooldown phase. Each phase is a
 * coroutine started by name that counts a float down by frame time and drains the button's fill
 * image. Run starts work, and the end of work starts the cooldown. An ad run shows a separate work
 * display that also shortens the cooldown. The cooldown end time and the ad's remaining seconds
 * are written to player prefs, so Init and the resume handler can restart from them. Subclasses
 * supply the effect by overriding ActionCoroutine, which InitWork starts.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class SkillBase : MonoBehaviour
{
    private Color workColor;
    private Color fadeColor;
    public float duration;
    public float cooldown;
    private bool adActive;
    public bool isActive;
    public float adDuration;
    public int skillID;
    public Text timeText;
    public Image image;
    public Image icon;
    public Animation animations;
    public AudioFade soundController;
    public AudioSource skillEndSound;
    public GraphicRaycaster raycaster;

    private bool _canRun;
    public bool canRun
    {
        get { return _canRun; }
        set
        {
            // Toggling the raycaster here means the button ignores taps whenever canRun is false.
            raycaster.enabled = value;
            _canRun = value;
        }
    }

    public Color WorkColor
    {
        set { workColor = value; }
    }

    public Color FadeColor
    {
        set { fadeColor = value; }
    }

    public void Init()
    {
        canRun = true;
        isActive = false;
        // Remaining cooldown comes from the saved end time; with nothing parseable it is 0, and
        // the Cooldown loop then ends at once.
        LoadTime(out float time, out bool d);
        cooldown = time;
        StartCoroutine("Cooldown");
        // Clears any saved ad run as a false flag with zero seconds.
        PlayerPrefsController.SetString("Skill_adDuration_" + skillID, string.Format("{0}|0", false.ToString()));
    }
    public void AscendReset()
    {
        // Removing the saved end time leaves a later LoadTime nothing to parse, so it yields no
        // cooldown.
        PlayerPrefsController.DeleteKey("skill_Cooldown_" + skillID);
        MIVEFEN.PlayFabPhotonPlugin.PlayerPrefsManager.Send(null);
    }

    protected virtual IEnumerator ActionCoroutine()
    {
        yield return null;
    }

    private void InitWork()
    {
        StartCoroutine("ActionCoroutine");
        image.color = workColor;
        image.fillClockwise = false;
        icon.color = fadeColor;
        timeText.color = Color.green;
    }

    private void EndWork()
    {
        isActive = false;
        skillEndSound.Play();
        SkillsManager.ActiveSkill(skillID, this.isActive, this.canRun);
        StartCoroutine("Cooldown");
    }

    private void SaveTime(float time, bool work)
    {
        // Stores an absolute end time, server time plus the given seconds, and whether the work
        // phase was running, as "time|flag".
        string timeData = string.Format("{0}|{1}", PlayfabManager.Instance.ServerTime.AddSeconds(time).ToString(), work.ToString());
        PlayerPrefsController.SetString("skill_Cooldown_" + skillID, timeData);
    }

    private void LoadTime(out float time, out bool work)
    {
        time = 0;
        work = false;
        string cooldownTimeData = PlayerPrefsController.GetString("skill_Cooldown_" + skillID);
        string[] dataArray = cooldownTimeData.Split('|');
        // The && short-circuits, so the second field is read only when the first parses as a date;
        // on any failure time stays 0 and work stays false.
        if (System.DateTime.TryParse(dataArray[0], out System.DateTime dataTime) && bool.TryParse(dataArray[1], out work))
        {
            // A negative difference means the end time has already passed, and the cooldown loop
            // will not run.
            System.TimeSpan dif = dataTime - PlayfabManager.Instance.ServerTime;
            time = (float)dif.TotalSeconds;
        }
    }

    private void CooldownAfterPause()
    {
        LoadTime(out float time, out bool work);
        // Only a saved cooldown phase is restarted; a saved work phase leaves the current
        // coroutines untouched.
        if (!work)
        {
            cooldown = time;
            StopAllCoroutines();
            StartCoroutine("Cooldown");
        }
    }

    IEnumerator Work()
    {
        InitWork();
        float maxDuration = GetMaxDurationTime();
        // Saved with the work flag set, so CooldownAfterPause does not restart the cooldown during
        // work.
        SaveTime(cooldown, true);
        image.enabled = true;
        while (duration > 0)
        {
            // While the game is stopped the loop waits without reducing duration, so pauses do not
            // use up skill time.
            if (GameController.Instance.GameStop)
            {
                yield return null;
            }
            else
            {
                TimeDisplay(duration);
                if (!image.enabled)
                    image.enabled = true;
                // Fill drains from 1 to 0 over the work; for example, 5 of 10 seconds left gives
                // 0.5.
                image.fillAmount = duration / maxDuration;
                if (!animations.isPlaying)
                    animations.Play("Continue_skill_green");
                yield return null;
                duration -= Time.deltaTime;
            }
        }
        EndWork();
    }


    private void InitCooldown()
    {
        if (soundController != null)
            soundController.EndPlay();
        image.enabled = true;
        icon.color = fadeColor;
        image.color = Color.white;
        image.fillClockwise = true;
        timeText.color = Color.white;
        canRun = false;
    }

    private void EndCooldown()
    {
        animations.Play("End_buttom");
        canRun = true;
        timeText.text = string.Empty;
        image.fillAmount = 1;
        image.enabled = false;
        icon.color = Color.white;
    }

    IEnumerator Cooldown()
    {
        InitCooldown();
        // Initializes the skills manager when the container holds no data yet, before the max
        // cooldown is read below.
        if (SkillsDataContainer.Instance.GetData() == null)
        {
            SkillsManager.Init();
        }
        bool shown = false;
        float maxCooldown = GetMaxCooldownTime();
        SaveTime(cooldown, false);
        while (cooldown > 0)
        {
            // While an ad run is active it owns the time text and fill, so the cooldown display is
            // skipped but the countdown continues.
            if (!adActive)
            {
                TimeDisplay(cooldown);
                if (!image.enabled)
                    image.enabled = true;
                image.fillAmount = cooldown / maxCooldown;
            }
            if (!animations.isPlaying && !shown)
            {
                shown = true;
                animations.Play("Cooldown_skill");
            }
            yield return null;
            cooldown -= Time.deltaTime;
        }
        EndCooldown();
    }


    private void TimeDisplay(float time)
    {
        // The float is cast before dividing, so 125.7 seconds becomes 125, giving 2 minutes and 5
        // seconds, shown as "2:05".
        int min = (int)time / 60;
        int sec = (int)time % 60;
        timeText.text = string.Format("{0}:{1}", min, sec.ToString("d2"));
    }

    private float GetMaxCooldownTime()
    {
        // Cooldown and duration bonuses interleave in the ascend ids: skill 3 uses id 7 for
        // cooldown and id 8 for duration.
        int ascendID = 1 + 2 * skillID;
        return SkillsManager.GetSkillCooldown(skillID) + AscendManager.GetAscendBonus(ascendID);
    }

    private float GetMaxDurationTime()
    {
        int ascendID = 2 + 2 * skillID;
        float duration = SkillsManager.GetSkillDuration(skillID) + AscendManager.GetAscendBonus(ascendID);
        duration *= CarManager.Instance.GetBonus(CarBonusType.LongerSkillDuration);
        return duration;
    }

    void SetSkill()
    {
        duration = GetMaxDurationTime();
        // The cooldown set here counts only what is left after the work phase: with a 60 second
        // max cooldown and a 10 second duration, 50 seconds follow the work, 60 from the press.
        cooldown = GetMaxCooldownTime() - duration;
    }

    public void ResetDuration()
    {
        duration = 0;
    }
    public void ResetCooldown()
    {
        cooldown = 0;
    }

    public void Run()
    {
        if (!isActive && canRun)
        {
            image.enabled = true;
            animations.Play("Press_buttom");
            PlayerDataController.SkillUsedCount++;
            SetSkill();
            isActive = true;
            canRun = false;
            SkillsManager.ActiveSkill(skillID, this.isActive, this.canRun);
            // Stops any running cooldown or ad coroutine before the work starts.
            StopAllCoroutines();
            // Pressing during an ad run ends it and clears its saved state so it is not resumed.
            if (adActive)
            {
                adActive = false;
                SkillsManager.ActiveAdSkill(skillID, false);
                PlayerPrefsController.SetString("Skill_adDuration_" + skillID, string.Format("{0}|0", false.ToString()));
            }
            StartCoroutine("Work");
            if (soundController != null)
                soundController.StartPlay();
        }
    }

    void OnApplicationPause(bool pauseStatus)
    {
        // Only on resume: reloads the saved cooldown and any saved ad run.
        if (!pauseStatus)
        {
            CooldownAfterPause();
            AdRunAfterPause();
        }
    }

    public void AdRun()
    {
        adDuration = GetMaxDurationTime();
        animations.Stop();
        StartCoroutine("AdSkillWork");
    }
    public void AdRunAfterPause()
    {
        string adDurationTimeData = PlayerPrefsController.GetString("Skill_adDuration_" + skillID);
        if (string.IsNullOrEmpty(adDurationTimeData))
        {
            return;
        }
        string[] adDurationTimeDataArray = adDurationTimeData.Split('|');
        // bool.Parse and float.Parse throw on text not in "flag|seconds" form; a false flag means
        // there is no ad run to resume.
        bool adSkill = bool.Parse(adDurationTimeDataArray[0]);
        if (adSkill)
        {
            adDuration = float.Parse(adDurationTimeDataArray[1]);
        }
        else
        {
            return;
        }
        // Stops a running ad coroutine by name first, so two never count down at once.
        StopCoroutine("AdSkillWork");
        StartCoroutine("AdSkillWork");
    }
    IEnumerator AdSkillWork()
    {
        InitWork();
        SkillsManager.ActiveAdSkill(skillID, true);
        adActive = true;
        float maxAdDuration = adDuration;
        while (adDuration > 0)
        {
            yield return null;
            adDuration -= Time.deltaTime;
            // The ad run also shortens the cooldown by the same frame time.
            cooldown -= Time.deltaTime;

            string adDurationTimeData = string.Format("{0}|{1}", true.ToString(), adDuration.ToString());
            // The remaining seconds are saved every frame, so a resume after a pause picks up
            // where the run stopped.
            PlayerPrefsController.SetString("Skill_adDuration_" + skillID, adDurationTimeData);

            // During a normal work phase that phase keeps the display; the ad run only counts
            // down.
            if (!isActive)
            {
                TimeDisplay(adDuration);
                if (!image.enabled)
                    image.enabled = true;
                image.fillAmount = adDuration / maxAdDuration;
                if (!animations.isPlaying)
                    animations.Play("Continue_skill_green");
            }
        }
        // adDuration may have gone slightly below zero; the false flag stops AdRunAfterPause from
        // resuming it.
        string adDurationTimeDataEnd = string.Format("{0}|{1}", false.ToString(), adDuration.ToString());
        PlayerPrefsController.SetString("Skill_adDuration_" + skillID, adDurationTimeDataEnd);
        SkillsManager.ActiveAdSkill(skillID, false);
        image.enabled = false;
        adActive = false;
        skillEndSound.Play();
        timeText.text = string.Empty;

    }
}
