/*
 * Keeps the skill buttons in step with skill levels and sets up the skill objects. Awake
 * subscribes to the upgrade and activation events and OnDestroy unsubscribes, and each event
 * refreshes the buttons. Start refreshes once, then passes the shared colors to every skill before
 * calling its Init.
 */
using UnityEngine;

namespace MIVEFEN
{
    public class SkillButtonsController : MonoBehaviour
    {
        public GameObject[] buttons;
        public SkillBase[] skills;

        private void Awake()
        {
            SkillsManager.UpgradeAction += RefreshButtons;
            SkillsManager.ActivateSkillAction += RefreshButtons;
        }

        public Color workColor;
        public Color fadeColor;

        void Start()
        {
            RefreshButtons();
            InitSkillColors();
        }

        private void OnDestroy()
        {
            SkillsManager.UpgradeAction -= RefreshButtons;
            SkillsManager.ActivateSkillAction -= RefreshButtons;
        }

        public void ResetSkills()
        {
            for (int i = 0; i < skills.Length; i++)
            {
                skills[i].ResetDuration();
                skills[i].ResetCooldown();
            }
        }

        public void RefreshButtons()
        {
            int skillsCount = SkillsDataContainer.Instance.GetSkillsCount();
            // Buttons match skills by index, so the array must hold at least as many entries as
            // the container reports; a button is shown only for a skill above level 0.
            for(int i = 0; i < skillsCount; i++)
            {
                if(SkillsManager.GetSkillLv(i) > 0)
                {
                    buttons[i].SetActive(true);
                }
                else
                {
                    buttons[i].SetActive(false);
                }
            }
        }

        public void AscendReset()
        {
            for (int i = 0; i < skills.Length; i++)
            {
                skills[i].AscendReset();
            }
        }

        private void InitSkillColors() {
            for (int s = 0; s < skills.Length; s++)
            {
                skills[s].WorkColor = workColor;
                skills[s].FadeColor = fadeColor;
                skills[s].Init();
            }
        }
    }
}
