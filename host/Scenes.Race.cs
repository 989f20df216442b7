// The race HUD: the cash counters' roll, the boss buttons (the boss button shows while farming and retries the
// stage's boss; the quit button, on the boss's time bar, goes back to farming) and the offline-earnings popup's buttons.
using MIVEFEN;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    public static partial class Scenes
    {
        static partial void RaceSetup(SceneWiring w)
        {
            // A counter rolls to a new amount over a second along the scene's curve. The bars that show a counter
            // through their own label step it themselves, so only a counter with no such owner steps on its own.
            w.Values["BigNumberAnimator.animCurve"] = c => new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1f, 1f));
            w.Values["BigNumberAnimator.canChangeValue"] = c => c.transform.parent.GetComponent<PerformanceInfoUIScript>() != null;
        }

        static partial void RaceScene(SceneWiring w, GameController game)
        {
            ProgressBarController bar = Object.FindObjectOfType<ProgressBarController>();
            w.Add<Button>(bar.bossBattleButton).onClick.AddPersistentListener(bar, "InitBossBattle");
            w.Add<Button>(bar.quitBossBattleButton).onClick.AddPersistentListener(bar, "QuitBossBattle");
            // The quit button sits on the boss's time bar, which shows only while a boss is raced.
            bar.quitBossBattleButton.transform.SetParent(bar.progressBarTimeBackground.transform, false);

            AdOffPopup offline = Object.FindObjectOfType<GUIController>().adOffPopup;
            w.Button(offline, "Collect");
            w.Button(offline, "ShowAd");
            w.Button(offline, "Close");
        }
    }
}
