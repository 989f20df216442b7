/*
 * Runs the card-box opening sequence. InstantiateBox spawns the box prefab, textures it for the
 * box type and language, locks the card menu and fades in sound. Each MakeActionOnBox call then
 * either opens the box or shows the next stack of identical cards. The first action groups the
 * added cards into stacks and shows the first one, and later actions show one stack each. When the
 * stacks run out, DestroyBox restores the UI. This class only ever sets the static isOpen and
 * appearAnimationEnd flags to false, so opening and spawning proceed only once they read true.
 * ForceDestroyBox is the abrupt teardown.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using MIVEFEN;

public class CardBoxController : MonoBehaviour, IGuiControl
{

    /// <summary>
    /// One stack of identical cards. It starts at 1 because it is created on the first occurrence
    /// of a card.
    /// </summary>
    class CardsCount
    {
        public CardInformations info;
        public int count;

        public CardsCount(CardInformations info)
        {
            this.info = info;
            count = 1;
        }
    }


    private GameObject		item;
    /// <summary>
    /// Index of the next stack in cards to show. It is reset to 0 for each new box.
    /// </summary>
    private int				cardIndex;

    private List<CardsCount> cards;

    CardsInstantiate cardBox;

    /// <summary>
    /// Box capacity shown after the slash in the counter. A type not handled in SetCardsCount keeps
    /// the previous value.
    /// </summary>
    int cardsCountMax;
    /// <summary>
    /// Running total of cards shown so far in the current box.
    /// </summary>
    int cardsCount;



	public static bool cardPackExist = false;
	public static bool isOpen = false;
	public static bool appearAnimationEnd = false;
	
    public Texture[]    boxTextures;
    public Texture[]    boxTexturesRu;
    public GameObject   boxPrefab;
    public GameObject   skipButton;
    public GameObject   boxBlockField;
    public GameObject   actionButton;
    public TextMeshPro  cardsCounter;
    public Graphic      menuBlockField;
    
    public AudioSource  audioSource;
    public AudioSource  waitSource;
    
    public AudioClip    flyInSound;
    public AudioClip    openSound;
    
    public Animator     cardBoxAnimator;
    public Camera       boxCamera;
    public GraphicRaycaster cardMenuRaycaster;

    private void Start()
    {
        OnHide();
        cardBoxAnimator.enabled = false;
    }

    public void OnHide()
    {
        MainCam.instance.EnableCamera();

        // Cancelling the pending HideCam stops an earlier OnShow from switching the main camera
        // off after this hide.
        CancelInvoke("HideCam");
        boxCamera.enabled = false;
    }

    void HideCam()
    {
        MainCam.instance.DisableCamera();
    }

    public void OnShow()
    {
        boxCamera.enabled = true;
        // The box camera turns on at once, and the main camera turns off 0.6 s later, so the
        // switch overlaps.
        Invoke("HideCam", 0.6f);
    }


    public void InstantiateBox(BoxType type)
    {
        boxBlockField.SetActive(true);
        cardMenuRaycaster.enabled = false;
        GUIController.instance.WillShowFullScreenWindow();
        OnShow();
        GameController.Instance.AddFullScreenWindow();
        cardBoxAnimator.enabled = true;
        menuBlockField.raycastTarget = true;
        SetCardsCount(type);
        GUIController.instance.fade.SetActive(true);
        isOpen = false;
        appearAnimationEnd = false;
        cardIndex = 0;
        item = Instantiate(boxPrefab, transform);
        item.transform.localPosition = new Vector3(0.0f, 0.0f, -50.0f);
        CardsInstantiate instance = item.GetComponent<CardsInstantiate>();
        instance.canSpawnNext = true;
        // Every child renderer gets the texture indexed by the BoxType value, so both texture
        // arrays must follow the enum order. Using renderer.material gives each renderer its own
        // material instance.
        for (int i = 0; i < instance.boxAnimator.transform.childCount; ++i)
        {
            Transform child = instance.boxAnimator.transform.GetChild(i);
            Renderer renderer = child.GetComponent<Renderer>();
            if (renderer != null)
            {
                if (MIVEFEN.Localization.LocalizationManager.CurrentLangId == "ru")
                {
                    renderer.material.SetTexture("_MainTex", boxTexturesRu[(int)type]);
                }
                else
                {
                    renderer.material.SetTexture("_MainTex", boxTextures[(int)type]);
                }
            }
        }
        cardsCounter.text = string.Empty;
        actionButton.SetActive(true);
        ProgressBarController.instance.BlockAnimation = true;
        StartCoroutine("StartSound");

    }

    void SetCardsCount(BoxType type)
    {
        switch(type)
        {
            // For example, an Iron box shows "n/5" on the counter.
            case BoxType.Iron:       cardsCountMax = 5; break;
            case BoxType.Steel:      cardsCountMax = 10; break;
            case BoxType.Golden:     cardsCountMax = 20; break;
            case BoxType.Diamond:    cardsCountMax = 40; break;
            default:                 break;
            
        }
    }
    
    IEnumerator StartSound()
    {
        audioSource.clip = flyInSound;
        audioSource.Play();
        waitSource.Play();

        float t = 0.0f;
        // The fade runs over the length of the fly-in clip. For a 2 s clip at 60 fps, t grows by
        // about 1/120 per frame, so the volume reaches full after roughly 120 frames.
        while (t <= 1.0f)
        {
            waitSource.volume = t;
            t += Time.deltaTime / flyInSound.length;
            yield return null;
        }
    }

    bool ContainCard(CardInformations info)
    {
        for(int i = 0 ; i < cards.Count; ++i)
        {
            if (cards[i].info == info)
            {
                return true;
            }
        }
        return false;
    }

    void AddCard(CardInformations info)
    {
        for(int i = 0; i < cards.Count; ++i)
        {
            if (cards[i].info == info)
            {
                cards[i].count++;
                return;
            }
        }
    }

    void RefreshCards()
    {
        if (cards == null)
        {
            cards = new List<CardsCount>();
        }
        else
        {
            cards.Clear();
        }
    }

    void SortCards(List<CardInformations> addedCards)
    {
        // Clears the stacks left over from the previous box before grouping.
        RefreshCards();

        // Groups cards in order of first appearance. For example, [A, B, A] becomes A×2 then B×1.
        for (int i = 0; i < addedCards.Count; ++i)
        {
            if (ContainCard(addedCards[i]))
            {
                AddCard(addedCards[i]);
            }
            else
            {
                cards.Add(new CardsCount(addedCards[i]));
            }
        }
    }

    public void OpenBox(List<CardInformations> addedCards)
    {
        // Both conditions are needed. Clearing canOpenBox below stops a second tap from opening
        // the box again.
        if (GameController.Instance.canOpenBox == true && appearAnimationEnd == true)
        {
            waitSource.Stop();
            audioSource.clip = openSound;
            audioSource.Play();
            GameController.Instance.canOpenBox = false;
            cardBox = item.GetComponent<CardsInstantiate>();
            SortCards(addedCards);

            // The owned total already includes this box's cards, so subtracting the stack size
            // leaves what was owned before; a result of 0 marks the card as new.
            int count = CardManager.Instance.GetCardsCount(cards[cardIndex].info.type, cards[cardIndex].info.index) - cards[cardIndex].count;
            bool newCard = false;
            if (count == 0)
            {
                newCard = true;
            }
            // Requires at least one added card, because cards[0] is read here.
            StartCoroutine(cardBox.CardInstance(cards[cardIndex].info.type, cards[cardIndex].info.index, cards[cardIndex].count, newCard, true));
            cardsCount = cards[cardIndex].count;
            ++cardIndex;
            cardBox.boxAnimator.SetTrigger("open");
            cardPackExist = true;

            if (TutorialController.currentTutorial != TutorialType.Cards)
            {
                skipButton.SetActive(true);
                cardsCounter.gameObject.SetActive(true);
                cardsCounter.text = string.Format("{0}/{1}", cardsCount, cardsCountMax);
            }
        }
    }

    void SpawnNextCard()
    {
        if (isOpen == true && cardBox.canSpawnNext == true)
        {
            // For example, stacks of 3, 1 and 1 in an Iron box show 3/5, 4/5 and 5/5. The next
            // action after that destroys the box.
            if (cardIndex < cards.Count)
            {
                int count = CardManager.Instance.GetCardsCount(cards[cardIndex].info.type, cards[cardIndex].info.index) - cards[cardIndex].count;
                bool newCard = false;
                if (count == 0)
                {
                    newCard = true;
                }
                cardBox.SpawnNext(cards[cardIndex].info.type, cards[cardIndex].info.index, cards[cardIndex].count, newCard);

                cardsCount += cards[cardIndex].count;
                ++cardIndex;
                cardsCounter.text = string.Format("{0}/{1}", cardsCount, cardsCountMax);
            }
            else
            {
                DestroyBox();
            }
        }
    }

    public void MakeActionOnBox()
    {
        // While the box is closed, each tap tries OpenBox. That call does nothing until its flags
        // allow it.
        if (isOpen == true)
        {
            SpawnNextCard();
        }
        else
        {
            OpenBox(GameController.Instance.addedCards);
        }
    }
    
    public void DestroyBox()
    {
        cardMenuRaycaster.enabled = true;
        GUIController.instance.WillHideFullScreenWindow();
        OnHide();
        menuBlockField.raycastTarget = false;
        actionButton.SetActive(false);
        cardBox.DestroyLast(true);
        Destroy(item);
        GUIController.instance.fade.SetActive(false);
        skipButton.SetActive(false);
        cardsCounter.gameObject.SetActive(false);
        cardPackExist = false;
        // BlockBoxes keeps boxBlockField active for one more second before turning it off.
        StartCoroutine("BlockBoxes");

        if (TutorialController.currentTutorial == TutorialType.Cards)
        {
            // Delay before advancing the card tutorial step.
            StartCoroutine("WaitForAnimationEnd");
        }
        cardBoxAnimator.enabled = false;
        GameController.Instance.RemoveFullScreenWindow();
    }

    public void ForceDestroyBox()
    {
        cardMenuRaycaster.enabled = true;
        GUIController.instance.WillHideFullScreenWindow();
        OnHide();
        waitSource.Stop();
        // Stops StartSound and any BlockBoxes or tutorial wait still running. For this reason
        // boxBlockField is switched off directly below.
        StopAllCoroutines();
        menuBlockField.raycastTarget = false;
        actionButton.SetActive(false);
        boxBlockField.SetActive(false);
        cardBox.DestroyLast(false);
        Destroy(item);
        GUIController.instance.fade.SetActive(false);
        skipButton.SetActive(false);
        cardPackExist = false;
        cardsCounter.gameObject.SetActive(false);
        cardBoxAnimator.enabled = false;
        GameController.Instance.RemoveFullScreenWindow();
    }


	
	IEnumerator WaitForAnimationEnd()
    {
        yield return new WaitForSeconds(1.2f);
        TutorialController.ChangeStep(TutorialController.currentTutorial);
    }

    IEnumerator BlockBoxes()
    {
        boxBlockField.SetActive(true);
        yield return new WaitForSeconds(1.0f);
        boxBlockField.SetActive(false);
    }
    
}
