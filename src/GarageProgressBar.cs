/*
 * Shows progress from the current garage level toward the next as a bar offset and a have/need
 * text. Both count blueprints from the total required for the previous level. At the maximum
 * level, the bar's right offset becomes 1 and the text shows the max label.
 */
using MIVEFEN.Localization;
using UnityEngine;
using UnityEngine.UI;

public class GarageProgressBar : MonoBehaviour
{
    public RectTransform progressBar;
    public float maxSize;
    public Text progressInfo;

    public void SetProgressBar()
    {
        int maxLevel = GarageLevelsContainer.Instance.GetMaxLevel();
        int curLevel = GarageManager.Instance.GetLevel();

        if (curLevel == maxLevel)
        {
            Vector2 sizeDelta = progressBar.offsetMax;
            sizeDelta.x = 1; 
            progressBar.offsetMax = sizeDelta;
        }
        else
        {
            // Required blueprints are cumulative totals, so both values are measured from the
            // previous level's threshold: thresholds 10 and 25 with 16 owned give 6 of 15.
            int prevRequiredblueprints = GarageLevelsContainer.Instance.GetRequiredBlueprints(curLevel - 1);
            int curBlueprints = GarageManager.Instance.GrageBlueprints - prevRequiredblueprints;
            int curRequiredBluepring = GarageLevelsContainer.Instance.GetRequiredBlueprints(curLevel) - prevRequiredblueprints;
            float percent = (float)curBlueprints / curRequiredBluepring;

            Vector2 offset = progressBar.offsetMax;
            // x = 0 is a full bar and x = -maxSize an empty one: 40% with maxSize 500 gives 200 -
            // 500 = -300.
            offset.x = maxSize * percent - maxSize;
            progressBar.offsetMax = offset;
        }
    }

    public void SetText()
    {
        int maxLevel = GarageLevelsContainer.Instance.GetMaxLevel();
        int curLevel = GarageManager.Instance.GetLevel();

        if (curLevel == maxLevel)
        {
            progressInfo.text = LocalizationManager.GetText("basicupgrades_multiplier_max");
        }
        else
        {
            int prevRequiredblueprints = GarageLevelsContainer.Instance.GetRequiredBlueprints(curLevel - 1);
            int curBlueprints =  GarageManager.Instance.GrageBlueprints - prevRequiredblueprints;
            int curRequiredBluepring = GarageLevelsContainer.Instance.GetRequiredBlueprints(curLevel) - prevRequiredblueprints;

            progressInfo.text = string.Format("{0}/{1}", curBlueprints, curRequiredBluepring);
        }
    }
}
