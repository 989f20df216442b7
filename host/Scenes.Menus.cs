// The bottom menu's tabs, the car-part and skill rows with their buttons, the detail popups and their Close buttons.
using UnityEngine;

namespace Host
{
    public static partial class Scenes
    {
        static partial void MenusSetup(SceneWiring w)
        {
            // A row's controller and the skill info pane are set by the list that spawns the rows.
            w.Values["BasicUpgradeItem.controller"] = item => null;
            w.Values["SkillItem.skillInfo"] = item => null;
            // Each row is a prefab: its buttons are made inside it, so every instantiated row has its own.
            w.Values["BasicUpgradeItem.buyButton"] = item => w.Button(item, "BuyUpgrade", false);
            w.Values["BasicUpgradeItem.icon"] = item => ButtonImage(w, item, "ShowInfo");
            w.Values["SkillItem.buyButton"] = item => w.Button(item, "BuySkill");
            w.Values["SkillItem.skillImage"] = item => ButtonImage(w, item, "ShowInfo");
            w.Values["AscendTeamMemberItem.teamMemberPortrait"] = item => ButtonImage(w, item, "ShowPopup");
            // A milestone's icon in the part's popup fades through its own canvas group.
            w.Values["UpgradeInfo.buyIcon"] = info =>
            {
                GameObject icon = w.Object("buyIcon", info.transform);
                icon.AddComponent<CanvasGroup>();
                return w.Add<UnityEngine.UI.Image>(icon);
            };
        }

        static partial void MenusScene(SceneWiring w, GameController game)
        {
            GUIController gui = Object.FindObjectOfType<GUIController>();
            foreach (string tab in new[] { "BasicUpgradesButton", "SkillsMenuButton", "AscendUpgradesButton", "CardsMenuButton", "PremiumShopButton" })
                w.Button(gui, tab);
            MenuPanel menu = Object.FindObjectOfType<MenuPanel>();
            w.Button(game, "CloseMenu").transform.SetParent(menu.closeButton.transform, false);
            menu.closeButton.SetActive(false);
            w.Button(menu.basicUpgrades.GetComponent<BasicUpgradeItemsController>(), "SwitchUpgradeMultiplier");
            w.Button(gui.upgradeInfo, "Close");
            w.Button(menu.skillsMenu.GetComponent<SkillItemsController>().skillInfo, "Close");
            w.Button(menu.ascendUpgrades.GetComponent<AscendTeamMemberItemsController>().infoPopup, "Close");
        }
    }
}
