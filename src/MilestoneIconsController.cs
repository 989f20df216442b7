/*
 * Manages one upgrade's row of milestone icons. It gives each icon its bonus type, or hides them
 * all when there is no skill data, and tints icons by the milestone level reached.
 */
using UnityEngine;
using UnityEngine.UI;

public class MilestoneIconsController : MonoBehaviour
{
    public Color milestoneColor;
    public Color milestoneGray;
    public MilestoneIconController[] milestoneIcons;

    public void Init(UpgradeSkillData skillData)
    {
        if(skillData != null)
        {
            for (int i = 1; i <= milestoneIcons.Length; i++)
            {
                milestoneIcons[i - 1].Init(skillData.GetBonusType(i - 1));
            }
        }
        else
        {
            for (int i = 1; i <= milestoneIcons.Length; i++)
            {
                milestoneIcons[i - 1].gameObject.SetActive(false);
            }
        }
        
    }

    public void Refresh(int milestoneLevel)
    {
        for (int i = 0; i < milestoneIcons.Length; i++)
        {
            if (i < milestoneLevel)
            {
                milestoneIcons[i].Refresh(milestoneColor);

            }
            else
            {
                milestoneIcons[i].Refresh(milestoneGray);
            }
        }
    }

    public void Unlock(BasicUpgradeType type)
    {
        // Indexed by the current skill level, so it must be called before that level rises; a
        // level equal to the icon count is out of range.
        milestoneIcons[BasicUpgradeSkillsManager.GetLevel(type)].Unlock();
    }
}
