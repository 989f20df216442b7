// The shop area of GameScene: a buy button on each premium pack row (the shop tab and the buy-diamonds popup), the
// starter-pack windows and their countdown button, the garage with its buttons and labels, and the yes/no popup.
using System.Collections.Generic;
using MIVEFEN;
using MIVEFEN.Localization;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    public static partial class Scenes
    {
        static partial void ShopSetup(SceneWiring w)
        {
            // The starter-pack countdown button shows only once a pack is offered.
            w.StartClosed.Add("StarterpackButton");
            w.Values["IAPItem.buttonName"] = item => ButtonLabel<LocalizedLabel>(w, item, "buttonName", "Buy");
            w.Sizes["DoubleStarterPackController.mixedCollectStarterPackWindowController"] = 2;
            w.Sizes["DoubleStarterPackController.ascendMixedStarterPackWindowController"] = 2;
        }

        static partial void ShopScene(SceneWiring w, GameController game)
        {
            GUIController gui = Object.FindObjectOfType<GUIController>();
            // The scene's double-cash item is the one the shop asks for its videos left.
            game.CashMultiplerItem = Object.FindObjectOfType<BonusCashAds>().gameObject;
            w.Button(gui.buyDiamondsPopup, "BuyDiamondsClose", "Close");

            w.Add<Button>(gui.starterPackButton.gameObject).onClick.AddPersistentListener(gui.starterPackButton, "Show");
            StarterPackControler packs = gui.starterPackController;
            foreach (StarterPackWindowController window in new StarterPackWindowController[] { packs.carStarterPackWindowController, packs.currencyPremiumCollectStarterPackWindowController })
            {
                w.Button(window, "Buy");
                w.Button(window, "PackClose", "Close");
            }
            // The double pack holds its two packs' panels open inside it, each bought by its own button.
            DoubleStarterPackController pair = packs.doubleStarterPackController;
            foreach (StarterPackWindowController panel in new StarterPackWindowController[] { pair.mixedCollectStarterPackWindowController[0], pair.mixedCollectStarterPackWindowController[1], pair.ascendMixedStarterPackWindowController[0], pair.ascendMixedStarterPackWindowController[1] })
                panel.gameObject.SetActive(true);
            pair.ascendMixedStarterPackWindowController[0].up = true;
            foreach (string method in new[] { "BuyUp", "BuyDown" }) w.Button(pair, method);
            w.Button(pair, "PackClose", "Close");
            if (Object.FindObjectOfType<GlobalRenderTexture>() == null)
            {
                GlobalRenderTexture textures = w.Root<GlobalRenderTexture>("RenderTextures");
                textures.renderTextures = new RenderTextureData[3];
                for (int i = 0; i < textures.renderTextures.Length; i++)
                    textures.renderTextures[i] = new RenderTextureData { camera = w.Object("camera" + i, textures.transform).AddComponent<Camera>(), images = new List<RawImage>() };
            }

            w.Button(gui, "ShowGarage");
            GarageController garage = gui.garage;
            foreach (string method in new[] { "NextCar", "BeforeCar" }) w.Button(garage, method);
            w.Button(garage, "GarageClose", "Close");
            w.Add<Button>(garage.blueprintButtonController.buyBlueprintButton.gameObject).onClick.AddPersistentListener(garage, "BuyBlueprints");
            w.Add<Button>(garage.changeCarButton.gameObject).onClick.AddPersistentListener(garage, "ChangeCar");
            garage.garageTitle.localizationId = game.garageLevelText.localizationId = "garage_title";
            garage.garageBonusInfo.localizationId = "garage_bonus_info";
            garage.blueprintButtonController.blueprintsText.localizationId = "garage_blueprints";
        }
    }
}
