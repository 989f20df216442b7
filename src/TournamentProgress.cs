/*
 * Shows tournament stage progress using icons, loop sprites and a per-stage animation. SetProgress
 * turns the loop at progress mod 5 green and plays the "Stage_N" clip with the stage sound.
 * Progress 0 instead plays the final boss clip and finish sound, followed by "End_all_stages". In
 * farming mode it only redraws the icons from the saved stage number, and Hide/Show set a flag
 * that stops SetProgress from turning the icons back on.
 */
using UnityEngine;
using UnityEngine.UI;

public class TournamentProgress : MonoBehaviour {
    bool animationBlock = false;
    public Animation animationObject;
    public GameObject[] icons;
    public GameObject[] glows;
    public AudioSource tournamentSource;
    public AudioClip stageFinishClip;
    public AudioClip tournamentFinishClip;

    public Image[] loops;
    public Sprite blueLoop;
    public Sprite greenLoop;

    public void Hide() {
        for (int i=0;i<icons.Length;i++) {
            icons[i].SetActive(false);
        }
        animationBlock = true;
        foreach (var item in glows) {
            item.SetActive(false);
        }
    }
    public void Show() {
        int num = StagesDataController.LoadCurrentStageNumber();
        // Multiples of five show the first four icons. Otherwise icon i shows when num mod 5
        // exceeds i + 1: stage 8 gives 3, which turns on icons 0 and 1. Show never turns icons
        // off, so callers Hide first.
        if (num % 5 == 0) {
            icons[0].SetActive(true);
            icons[1].SetActive(true);
            icons[2].SetActive(true);
            icons[3].SetActive(true);
        } else {
            for (int i = 0; i < icons.Length; i++) {
                if (num % 5 > i + 1) {
                    icons[i].SetActive(true);
                }
            }
        }
        animationBlock = false;
        foreach (var item in glows) {
            item.SetActive(true);
        }
    }
    public void SetProgress(int progress) {
        if (GameManager.gameModeEnum == GameModeEnum.Farming) {
            Hide();
            Show();
            return;
        }
        if (!animationBlock) {
            for (int i = 0; i < icons.Length; i++) {
                icons[i].SetActive(true);
            }
        }

        for (int i = 0; i < loops.Length; i++)
        {
            // The loop whose index equals progress mod 5 turns green, so progress 7 marks loop 2
            // and all others blue.
            if (progress % 5 == i)
            {
                loops[i].sprite = greenLoop;
            }
            else
            {
                loops[i].sprite = blueLoop;
            }
        }
        string text;
        bool endAnim = false;
        AudioClip clip = stageFinishClip;
        // Progress 0 counts as the final stage, so every icon goes off and the finish sound and
        // end animation are used.
        if (progress != 0)
        {
            text = string.Format("Stage_{0}", progress);
            GameController.Instance.turnamentFirstAnim = false;
        }
        else
        {
            text = "Stage_Final_Boss";
            clip = tournamentFinishClip;
            endAnim = true;
            for (int i = 0; i < icons.Length; i++)
            {
                icons[i].SetActive(false);
            }
        }
        animationObject.clip = animationObject[text].clip;
        StartCoroutine(Anim(endAnim, clip));
    }

    System.Collections.IEnumerator Anim(bool end, AudioClip clip) {
        // SetProgress clears this flag for every nonzero progress, so the skip can happen only for
        // progress 0. Even then the end animation below still plays.
        if (!GameController.Instance.turnamentFirstAnim) {
            tournamentSource.clip = clip;
            tournamentSource.Play();
            animationObject.Play();
            // Waiting for the stage clip's length makes End_all_stages start only after the stage
            // animation finishes.
            yield return new WaitForSeconds(animationObject.clip.length);
        } else {
            GameController.Instance.turnamentFirstAnim = false;
        }
        if (end) {
            animationObject.clip = animationObject["End_all_stages"].clip;
            animationObject.Play();
        }

    }
}
