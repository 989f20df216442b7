/*
 * One milestone icon: its sprite comes from the bonus type, its tint is set on refresh, and
 * unlocking plays its animation and sound.
 */
using UnityEngine;
using UnityEngine.UI;

public class MilestoneIconController : MonoBehaviour
{
    public Image icon;
    public Animation anim;
    public AudioSource sound;

    public void Init(BasicUpgradeSkillBonusType type)
    {
        icon.sprite = SpriteHolder.instance.GetMilestoneIcon(type);
    }

    public void Refresh(Color newColor)
    {
        icon.color = newColor;
    }

    public void Unlock()
    {
        anim.Play();
        sound.Play();
    }
}
