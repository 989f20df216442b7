// The ascend area of GameScene: the skills tab's ascend button, the ascend pane and its confirmation and share
// popups, the ascend reward popup, and the crew tab's hire button, row buttons, member info and sell popups.
using UnityEngine;

namespace Host
{
    public static partial class Scenes
    {
        static partial void AscendSetup(SceneWiring w)
        {
            w.StartClosed.UnionWith(new[] { "AscendRewardPopup", "HireTheCrewCardsScript" });
            SceneWiring.Siblings["HireTheCrewCardsScript"] = new[] { typeof(Animator) };
            // Each crew row is a prefab: its upgrade button is made inside it, so every instantiated row has its own.
            w.Values["AscendTeamMemberItem.buyButton"] = item => w.Button(item, "BuyUpgradeAscend");
            w.Values["AscendTeamMemberItemsController.hireNewAscendMemberButtonImage"] = crew => ButtonImage(w, crew, "HireNewAscendMember");
            w.Values["SellPopupController.button"] = popup => w.Button(popup, "Sell", "YesButtonAction").image;
        }

        static partial void AscendScene(SceneWiring w, GameController game)
        {
            GUIController gui = Object.FindObjectOfType<GUIController>();
            MenuPanel menu = Object.FindObjectOfType<MenuPanel>();
            SkillItemsController skills = menu.skillsMenu.GetComponent<SkillItemsController>();
            w.Button(skills, "AscendReset", false).transform.SetParent(skills.ascendButton.fadeGroup.transform, false);

            // The pane shows the reward and opens the confirmation; confirming (or the share popup) ascends.
            AscendPaneController pane = gui.ascendPane;
            AscendPopup popup = w.Add<AscendPopup>(w.Object("ascendPopup", gui.transform));
            w.Button(popup, "Ascend", "Show").transform.SetParent(pane.transform, false);
            w.Button(pane, "AscendPaneClose", "Close");
            w.Button(popup, "AscendActions");
            w.Button(popup, "ShowSharePopup");
            w.Button(popup, "AscendPopupClose", "Close");
            w.Button(popup.sharePopup, "Share");
            w.Button(popup.sharePopup, "SharePopupClose", "Close");

            w.Button(game.ascendReward, "GetReward");
            w.Button(game.ascendReward, "AscendRewardClose", "Close");

            // The hire field holds the price and the hire button; it hides when every member is hired.
            AscendTeamMemberItemsController crew = menu.ascendUpgrades.GetComponent<AscendTeamMemberItemsController>();
            crew.hireNewAscendMemberCost.transform.SetParent(crew.hireNewMemberField.transform, false);
            crew.hireNewAscendMemberButtonImage.transform.SetParent(crew.hireNewMemberField.transform, false);
            InfoPopupController info = crew.infoPopup;
            w.Button(info, "SellMember", "ShowInfo");
            w.Button(info, "DontSell").transform.SetParent(info.sellPopup.transform, false);
        }
    }
}
