/*
 * Drives the race HUD: enemy counter, reward text, HP, a progress bar and, in boss fights, a
 * second time bar, plus flare and glow effects. UpdateProgressBar hides the time bar and
 * UpdateProgressBarBoss shows it, so the bar follows whichever of the two is called. Both start
 * the flare and glow coroutines when the time-to-defeat value drops below a share of the clip
 * length, unless BlockAnimation is set. InitBossBattle and QuitBossBattle switch GameManager
 * between Farming and Normal mode and rebuild the opponents.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;
using TMPro;

using MIVEFEN.Localization;
using DG.Tweening;

namespace MIVEFEN
{
    public class ProgressBarController : MonoBehaviour
    {
        bool blockAnimation;

        public static ProgressBarController instance;
        public Text enemyInStage;
        public TMP_Text reward;
        public Image progressBar;
        public Image progressBarTime;
        public GameObject progressBarTimeBackground;

        public GameObject bossBattleButton;
        public GameObject quitBossBattleButton;

        public Animation flare;
        public Animation glow;

        public Animation cashSoft;
        public Animation cashCollect;
        public AudioSource cashSound;
        public AudioSource collectSound;

        public Text hpDisplay;

        public bool BlockAnimation {
            get {
                return blockAnimation;
            }
            set {
                blockAnimation = value;
            }
        }

        private void Awake()
        {
            instance = this;
        }

        /// <summary>
        /// Enabling shows both effect objects; each coroutine hides its object again after one clip
        /// length.
        /// </summary>
        private void OnEnable() {
            glow.gameObject.SetActive(true);
            flare.gameObject.SetActive(true);
        }

        private void Update() {
            // The mode is checked every frame: the boss battle button is shown in Farming, hidden
            // in Normal, and left as it is in any other mode.
            switch (GameManager.gameModeEnum)
            {
            case GameModeEnum.Normal:
                bossBattleButton.SetActive(false);
                break;

            case GameModeEnum.Farming:
                bossBattleButton.SetActive(true);
                break;
            }
        }

        public void SetReward(string _reward)
        {
            reward.text = _reward;
        }

        public void SetEnnemyInStage(int _enemyInStage, int _enemysInStage)
        {
            // A total below the current count is raised to one above it: 7 of 5 is shown as 7/8.
            if(_enemysInStage < _enemyInStage)
                _enemysInStage = _enemyInStage + 1;
            enemyInStage.text = _enemyInStage.ToString() + "/" + _enemysInStage.ToString();
        }

        public void UpdateProgressBar(float _progress, float timetoDefeat)
        {
            if (progressBarTime.enabled)
            {
                progressBarTime.enabled = false;
                progressBarTimeBackground.SetActive(false);
            }

            // Negative progress is clamped to 0, and the width is progress times 500, so 0.4 gives
            // 200 units from the left edge.
            float result = _progress;
            if (result < 0f)
            {
                result = 0f;
            }

            progressBar.rectTransform.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Left, 0f, result * 500f);

            // The flare starts when time to defeat is under half the flare clip; the boss variant
            // uses the full clip length.
            if (timetoDefeat < flare.clip.length / 2) {
                ActiveFlare();
            }

            // The coroutine is started by name, and every update that meets the condition starts
            // another run, each showing, playing and then hiding the glow.
            if (timetoDefeat < glow.clip.length / 2 && !blockAnimation) {
                StartCoroutine("PlayGlow");
            }
        }

        public void SetCurrentHP(BigNumber currentHP) {
            hpDisplay.text = currentHP.GetAmount() + " HP";
        }


        public void UpdateProgressBarBoss(float _progress, float _progressTime, float maxTime, float timeToDefeat)
        {
            // Entering boss mode shows the time bar and its background, which UpdateProgressBar
            // hides again.
            if (!progressBarTime.enabled)
            {
                progressBarTimeBackground.SetActive(true);
                progressBarTime.enabled = true;
            }

            float result = _progress;
            if (result < 0f)
            {
                result = 0f;
            }

            progressBar.rectTransform.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Left, 0f, result*500f);

            // The time bar uses the same clamp and 500-unit scale as the progress bar.
            result = _progressTime;
            if (result < 0f)
            {
                result = 0f;
            }

            progressBarTime.rectTransform.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Left, 0f, result * 500f);

            if (timeToDefeat < flare.clip.length) {
                ActiveFlare();
            }

            if (timeToDefeat < glow.clip.length / 2 && !blockAnimation) {
                StartCoroutine("PlayGlow");
            }
        }

        public void InitBossBattle()
        {
            // In any other mode the call does nothing, so a repeated call cannot start a second
            // boss battle.
            if (GameManager.gameModeEnum == GameModeEnum.Farming)
            { 
                GameManager.gameModeEnum = GameModeEnum.Normal;
            OpponentsController.Instance.ClearOpponents();	
                GameManager.BossBattle();
                if (MenuPanel.instance.isShow)
                {
                    GUIController.instance.CloseAllWindows();
                }
            }
        }

        public void QuitBossBattle()
        {
            // Reverses InitBossBattle: it acts only in Normal mode, returns to Farming and
            // respawns opponents from the last defeated one.
            if (GameManager.gameModeEnum == GameModeEnum.Normal)
            {
                GameManager.gameModeEnum = GameModeEnum.Farming;
                OpponentsController.Instance.ClearOpponents();
                GameController.Instance.InitOpponents(StagesManager.GetLastDefeatedOpponent());
            }
        }

        private IEnumerator PlayGlow()
        {
            glow.gameObject.SetActive(true);

            glow.Play();

            yield return new WaitForSeconds(glow.clip.length);
            glow.gameObject.SetActive(false);
        }

        private IEnumerator AnimateFlare()
        {
            flare.gameObject.SetActive(true);

            flare.Play();

            yield return new WaitForSeconds(flare.clip.length);
            flare.gameObject.SetActive(false);
        }

        private void ActiveFlare(float _progress = 0f)
        {
            // Unity cannot start coroutines on an inactive object, so the flare is skipped then,
            // as it is when animations are blocked.
            if (!blockAnimation && gameObject.activeInHierarchy)
            {
                StartCoroutine("AnimateFlare");
            }
        }
    }
}
