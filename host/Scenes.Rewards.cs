// GameScene's reward windows: the daily reward, the trophy and its video popup, the double-cash video, the
// achievements pane and the league view, with the buttons their players press.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    public static partial class Scenes
    {
        static partial void RewardsSetup(SceneWiring w)
        {
            // Each day cell plays its collect animation.
            SceneWiring.Siblings["DailyElement"] = new[] { typeof(Animation) };
            // An achievement row: its stars sit in an animated group; its button collects the reward.
            w.Holds["AchievmentPaneController.achievmentPrefab"] = new[] { typeof(AchievmentItem), typeof(Animation) };
            w.Values["AchievmentItem.button"] = item => w.Button(item, "Collect", "Click").GetComponent<Image>();
            // A league row's ten tournament marks.
            w.Values["TournamentListController.tournamentsList"] = marks =>
            {
                List<TournamentListController.TournamentItem> items = new List<TournamentListController.TournamentItem>();
                for (int i = 0; i < 10; i++)
                {
                    GameObject mark = w.Object("tournament" + (i + 1), marks.transform);
                    items.Add(new TournamentListController.TournamentItem { icon = w.Add<Image>(mark), animation = w.Add<Animation>(mark) });
                }
                return items;
            };
            // The trophy's model holds the collider a tap on the trophy hits. There is no physics to find it by a
            // ray, so the host's click on the trophy stands for that hit.
            w.Values["Trophy.model"] = trophy =>
            {
                GameObject model = w.Object("model", trophy.transform);
                w.Button(w.Add<TrophyCollider>(model), "Trophy", "Pressed");
                return model;
            };
        }

        static partial void RewardsScene(SceneWiring w, GameController game)
        {
            GUIController gui = Object.FindObjectOfType<GUIController>();
            w.Add<Button>(gui.dailyButton).onClick.AddPersistentListener(gui, "ShowDaily", true);
            w.Button(gui.daily, "CollectDaily");
            w.Button(gui.daily, "Close");

            w.Button(gui, "ShowAdPopup");
            // The reward text stays up while its animation plays.
            gui.trophyRewardAnim.clip.length = 2f;
            w.Button(gui.adPopup, "ShowAd");
            w.Button(gui.adPopup, "Close");

            BonusCashAds bonus = Object.FindObjectOfType<BonusCashAds>();
            bonus.button.onClick.AddPersistentListener(bonus, "ShowAd");
            bonus.button.name = "CashVideo";
            bonus.adsLeft.localizationId = "premium_cash_video_ads_left";

            w.Button(gui, "ShowAchievments");
            gui.achievmentsPane.collectAllButton.onClick.AddPersistentListener(gui.achievmentsPane, "CollectAll");
            w.Button(gui.achievmentsPane, "Close");

            w.Button(gui, "ShowCompetition");
            w.Button(gui.competition, "Close");
        }
    }
}
