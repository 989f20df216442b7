// The cards area of GameScene: the box buttons of the cards tab and the buy-box popup, the box's tap and skip
// buttons, the album with its rarity tabs and the exchange popup.
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    public static partial class Scenes
    {
        static partial void CardsSetup(SceneWiring w)
        {
            // The cards tab is the one in the menu panel (made after the game): CardsScene hands it to the game.
            w.Values["GameController.cardMenu"] = game => null;
        }

        static partial void CardsScene(SceneWiring w, GameController game)
        {
            GUIController gui = Object.FindObjectOfType<GUIController>();
            CardsMenuController tab = game.cardMenu = Object.FindObjectOfType<CardsMenuController>();

            // The tab's Update drives its counter, so the counter does not run by itself.
            tab.colectAnimator.canChangeValue = false;
            // The tab's four box buttons open the buy popup for their box (BoxType order).
            Image[] boxes = { tab.ironButton, tab.steelButton, tab.goldButton, tab.diamondButton };
            for (int i = 0; i < boxes.Length; i++)
                w.Add<Button>(boxes[i].gameObject).onClick.AddPersistentListener(gui, "ShowBuyBoxPopup", i);
            w.Button(game.cardAlbum, "AlbumButton", "Show").transform.SetParent(tab.transform, false);

            w.Button(gui.buyBoxPopup, "BuyBox");
            w.Button(gui.buyBoxPopup, "BuyBoxClose", "Close");
            CardBoxController box = game.boxController;
            w.Add<Button>(box.actionButton).onClick.AddPersistentListener(box, "MakeActionOnBox");
            w.Add<Button>(box.skipButton).onClick.AddPersistentListener(box, "ForceDestroyBox");
            box.actionButton.SetActive(false);
            box.skipButton.SetActive(false);

            // Each rarity page holds its grid of cards, so a closed page hides them.
            CardAlbumController album = game.cardAlbum;
            RectTransform[] pages = { album.commonAlbum, album.rareAlbum, album.epicAlbum, album.legendaryAlbum };
            CardsAlbumHideable[] groups = { album.commonAlbumGroup, album.rareAlbumGroup, album.epicAlbumGroup, album.legendaryAlbumGroup };
            for (int i = 0; i < pages.Length; i++)
            {
                pages[i].SetParent(groups[i].transform, false);
                pages[i].gameObject.AddComponent<ContentSizeFitter>();
                pages[i].gameObject.AddComponent<GridLayoutGroup>();
            }
            foreach (string method in new[] { "ShowCommon", "ShowRare", "ShowEpic", "ShowLegendary" }) w.Button(album, method);
            w.Button(album, "AlbumClose", "Close");
            foreach (GameObject badge in new[] { album.commonNotification, album.rareNotification, album.epicNotification, album.legendaryNotification }) badge.SetActive(false);

            ExchangeController exchange = album.exchangeController;
            foreach (string method in new[] { "Add", "Sub", "SellCards" }) w.Button(exchange, method);
            w.Button(exchange, "ExchangeClose", "Close");
            exchange.slider.onValueChanged.AddPersistentListener(exchange, "SetSellCount");
        }
    }
}
