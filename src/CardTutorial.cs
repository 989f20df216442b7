/*
 * Runs the card tutorial: opening the cards panel, buying an iron pack, watching the box
 * animation, opening the album, upgrading a card and closing the album. Steps sets up each step's
 * popup, fade and finger target, and hands some steps to coroutines that wait a fraction of a
 * second first. InstantiateBox grants a fixed set of cards and passes them to GameController, and
 * the album steps then act on the first normal card viewer. Finish restarts the game stopped at
 * CloseAlbum and resets the time scale.
 */
using UnityEngine;
using System.Collections;
using MIVEFEN.Localization;
using System.Collections.Generic;
using UnityEngine.UI;

public class CardTutorial : TutorialClass
{
    public CardAlbumController album;

    public RectTransform cardMask;


    public GameObject fullFade;
    public GameObject cardsPanelFade;
    public GameObject cardsPackFade;
    public GameObject buyPackFade;
    public GameObject openAlbumFade;
    public GameObject upgradeCardFade;
    public GameObject albumFade;

    void Start()
    {
        makeStepOnClose = true;
        makeActionOnCLose = true;
        blockTap = false;
    }

    public void Steps()
    {

        switch (TutorialController.GetStep())
        {
            case TutorialStep.StartCards:
                blockTap = true;
                
                // The base coroutine receives 3 along with the first popup's text key, while the
                // full fade covers the screen and taps are blocked.
                StartCoroutine(UnlockMenuAndStartTut(3,"tutorial_part6_1"));
                fullFade.SetActive(true);
                break;
            case TutorialStep.CollectInfo:
                 ShowInfoPopup("tutorial_part6_2", true);
                 fullFade.SetActive(true);
                fingerMover.setTarget(FingerMover.FingerTarget.PopupClick);
                break;
            case TutorialStep.CardsPanel:
                
                 ShowInfoPopup("tutorial_part6_3", true);
                cardsPanelFade.SetActive(true);
                 fingerMover.setTarget(FingerMover.FingerTarget.OpenBooster);
                

                break;
            case TutorialStep.CardPacks:
                
                 ShowInfoPopup("tutorial_part6_4", true);
                 MenuPanel.instance.Show(MenuPanelEnum.CardsMenu, true, false);
                 cardsPackFade.SetActive(true);
                fingerMover.setTarget(FingerMover.FingerTarget.PopupClick);
                break;
            case TutorialStep.IronPack:
                
                 ShowInfoPopup("tutorial_part6_5", true);
                 buyPackFade.SetActive(true);
                fingerMover.setTarget(FingerMover.FingerTarget.BuyPack);
                break;
            case TutorialStep.CardAnimation:
                blockTap = true;
                // A fully transparent black keeps the full fade active but invisible during the
                // box animation.
                Color color = Color.black;
                color.a = 0;
                fullFade.GetComponent<Image>().color = color;
                fullFade.SetActive(true);

                StartCoroutine("InstantiateBox");
                break;
            case TutorialStep.OpenAlbum:
                StartCoroutine("OpenAlbumCoroutine");
                break;
            case TutorialStep.UpgradeCard:

                
                 ShowInfoPopup("tutorial_part6_7", true);
                 upgradeCardFade.SetActive(true);
                // The upgrade fade's mask is positioned over the upgrade button of the first
                // normal card viewer through MaskPosition.setFromTransform.
                upgradeCardFade.GetComponent<MaskPosition>().setFromTransform(album.GetNormalCardViewer(0).upgradeButton);
                album.Show();
                fingerMover.setTarget(FingerMover.FingerTarget.UpgradeCard);
               
                break;
            case TutorialStep.CloseAlbum:
                
                 ShowInfoPopup("tutorial_part6_8", true);
                 GameController.Instance.StopGame();
                // The same first card is upgraded here and the card mask is moved onto it, while
                // the game stays stopped until Finish.
                CardItem item = album.GetNormalCardViewer(0);
                item.UpgradeCard();
                cardMask.transform.position = item.gameObject.transform.position;

                albumFade.SetActive(true);
                fingerMover.setTarget(FingerMover.FingerTarget.CloseAlbum);
                break;
            case TutorialStep.Finish:
                GameController.Instance.StartGame();
                GUIController.instance.CloseAllWindows();
                Time.timeScale = 1f;
                MIVEFEN.TimeSmoother.instance.ForceStart();
                break;
        }
    }





    public override void MakeAction()
    {

       
    }

    private IEnumerator OpenAlbumCoroutine()
    {
        // A 0.2-second delay comes before the cards menu is shown again with the album popup.
        yield return new WaitForSeconds(0.2f);
        MenuPanel.instance.Show(MenuPanelEnum.CardsMenu, true, false);
        ShowInfoPopup("tutorial_part6_6", true);
        openAlbumFade.SetActive(true);
        fingerMover.setTarget(FingerMover.FingerTarget.OpenAlbum);

    }
    private IEnumerator InstantiateBox()
    {
        
        yield return new WaitForSeconds(0.1f);
        //instantiate iron box

        GameController.Instance.boxController.InstantiateBox(BoxType.Iron);

        // Seven cards: five Normal with index 0, one Normal with index 1 and one Rare with index
        // 0. Each is added to CardManager, and the whole list is then stored on GameController.
        List<CardInformations> addedCards = new List<CardInformations>();
        addedCards.Add(new CardInformations(CardType.Normal, 0));
        addedCards.Add(new CardInformations(CardType.Normal, 0));
        addedCards.Add(new CardInformations(CardType.Normal, 0));
        addedCards.Add(new CardInformations(CardType.Normal, 0));
        addedCards.Add(new CardInformations(CardType.Normal, 0));
        addedCards.Add(new CardInformations(CardType.Normal, 1));
        addedCards.Add(new CardInformations(CardType.Rare, 0));

        for (int i = 0; i < addedCards.Count; i++)
        {
            CardManager.Instance.AddCard(addedCards[i].type, addedCards[i].index);
        }
        GameController.Instance.addedCards = addedCards;

        // Once the cards are added, box opening is allowed and a saved flag records that the
        // tutorial cards were received.
        GameController.Instance.canOpenBox = true;
        PlayerPrefsController.SetBool("Tutorial_Cards_Received", true);

    }

    public override void DeactiveFades()
    {
        fullFade.SetActive(false);
        cardsPanelFade.SetActive(false);
        cardsPackFade.SetActive(false);
        buyPackFade.SetActive(false);
        albumFade.SetActive(false);
        upgradeCardFade.SetActive(false);
        openAlbumFade.SetActive(false);
    }
}
