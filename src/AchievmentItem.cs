/*
 * Drives one row of the achievement panel, using its achievement object (achieType) and the
 * manager singleton keyed by id to paint the cups, fill the progress bar, show the reward button
 * and play the claim animation. UpdateButton and RefreshButton choose the button sprite and reward
 * icon from CanUpgrade and the manager's reward, while UpdateProgressBar scales the bar by the
 * achievement's progress. Click upgrades through the manager and then asks the panel controller to
 * refresh, so the row's new state comes from that refresh.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class AchievmentItem : MonoBehaviour
{
    public int id;
    public Image[] stars;
    public Image button;
    public MIVEFEN.Localization.LocalizedLabel description;
    public MIVEFEN.Localization.LocalizedLabel progressText;
    public TextManager reward;
    public AchievmentBase achieType;
    public AchievmentPaneController controller;
    public RectTransform progressBar;

    public Sprite hideCup;
    public Sprite goldCup;

    public GameObject fullBarAnim;
    public GameObject glows;
    public Animation buttonAnim;
    public Animation closeGroupAnim;
    public Animation cashAnim;

    /// <summary>
    /// When true, a completed bar does not switch on fullBarAnim.
    /// </summary>
    public bool animBlock;

    public AudioSource trophySource;

    void Avake()
    {
        achieType = null;
        animBlock = false;
    }
    /// <summary>
    /// устанавливаем id ачивки
    /// </summary>
    public void SetID(int id)
    {
        this.id = id;
    }

    public void UpdateButton()
    {
        // Gray is the default and stays unless an achievement is attached and can be upgraded.
        button.sprite = SpriteHolder.instance.grayButtonSprite;
        if (achieType != null)
        {
            if (achieType.CanUpgrade())
            {
                button.sprite = SpriteHolder.instance.greenButtonSprite;
            }
            RefreshButton();
        }

    }

    public void SetStarts(int count)
    {
        // A count above stars.Length changes nothing and leaves the previous cups; otherwise every
        // cup is first reset to hidden black, then the first count turn gold, so count 2 of 3
        // gives gold, gold, hidden.
        if (count <= stars.Length)
        {
            for (int i = 0; i < stars.Length; i++)
            {
                stars[i].sprite = hideCup;
                stars[i].color = Color.black;
            }
            for (int i = 0; i < count; i++)
            {
                stars[i].sprite = goldCup;
                stars[i].color = Color.white;
            }
        }
    }

    public void UpdateProgressBar()
    {

        float progress = 0;
        if (achieType != null)
        {
            progress = achieType.GetProgress();

            string newProgressText = achieType.GetProgressText();
            // When the new text matches the label's current localizationId the label is only
            // refreshed; otherwise the new text is set explicitly.
            if (progressText.localizationId == newProgressText)
            {
                progressText.Refresh();
            }
            else
            {
                progressText.RefreshExplicit(newProgressText);
            }
        }


        // Progress of 1 or more counts as complete: the completed string replaces the text set
        // above and the value is clamped to 1, so the bar never scales past full; with no
        // achievement progress stays 0 and the bar is empty.
        if (progress >= 1)
        {

            if (fullBarAnim != null) fullBarAnim.SetActive(!animBlock);
            progressText.RefreshExplicit(MIVEFEN.Localization.LocalizationManager.GetText("achievments_progresbar_completed"));
            progress = 1;

        }
        else { if (fullBarAnim != null) fullBarAnim.SetActive(false); }
        // Only x is scaled, so a progress of 0.25 sets x scale to 0.25 while y and z are kept.
        progressBar.localScale = new Vector3(progress, progressBar.localScale.y, progressBar.localScale.z);
    }

    public void Click()
    {
        if (achieType != null)
        {
            if (achieType.CanUpgrade())
            {
                // StartCoroutine runs PlayAnim up to its first yield at once, so the star to
                // animate is picked from the level before UpgradeAchievment changes it.
                StartCoroutine("PlayAnim");
                AchievmentManager.Instance.UpgradeAchievment(id);
                controller.Refresh(true);
            }
        }

    }

    /// <summary>
    /// Unlike Click, this also plays the trophy sound.
    /// </summary>
    public void PlayAnimCoroutine()
    {
        trophySource.Play();
        StartCoroutine("PlayAnim");

    }

    IEnumerator PlayAnim()
    {
        glows.SetActive(true);
        buttonAnim.Play();
        closeGroupAnim.Play();
        cashAnim.Play();
        // The star index is the manager's current level for this id and must be below
        // stars.Length, or the lookup throws.
        stars[AchievmentManager.Instance.GetLevel(id)].GetComponentInParent<Animation>().Play();
        // Glows stay on for the length of the cash clip.
        yield return new WaitForSeconds(cashAnim.clip.length);
        glows.SetActive(false);
    }

    public void RefreshButton()
    {
        // A reward of 0 hides the button; otherwise it is shown and the amount is drawn with a
        // premium icon, gray while the achievement cannot be upgraded yet.
        if (AchievmentManager.Instance.GetReward(id) != 0)
        {
            if (!button.gameObject.activeSelf)
            {
                button.gameObject.SetActive(true);
            }

            if (achieType != null)
            {
                if (achieType.CanUpgrade())
                {
                    // The format yields a literal "{0}" followed by the amount, so an amount of 50
                    // gives "{0}50", leaving the placeholder for SetText.
                    reward.SetText(string.Format("{0}{1}", "{0}", AchievmentManager.Instance.GetReward(id).GetAmount()), IconIndex.Premium);
                }
                else
                {
                    reward.SetText(string.Format("{0}{1}", "{0}", AchievmentManager.Instance.GetReward(id).GetAmount()), IconIndex.GrayPremium);
                }
            }
        }
        else
        {
            button.gameObject.SetActive(false);
        }

    }

}
