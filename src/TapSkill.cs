/*
 * While active, taps once and then waits 1 divided by the skill bonus seconds, repeating; a bonus
 * of 4 gives four taps per second.
 */
using System.Collections;
using UnityEngine;

public class TapSkill : SkillBase
{
    protected override IEnumerator ActionCoroutine()
    {
        while (isActive)
        {
            float time = 1f / SkillsManager.GetSkillBonus(SkillID.Skill_2);
            GameController.Instance.Tap(1);
            yield return new WaitForSeconds(time);
        }
    }
}
