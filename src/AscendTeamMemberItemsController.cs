/*
 * Keeps the scrolling list of ascend member cards in step with AscendManager and the player's
 * ascend currency. Init creates one card per entry from AscendManager.GetAscends and subscribes
 * three refresh handlers to AscendAction, which OnDestroy removes. Cards are added either directly
 * or through a reveal coroutine that waits for the player's tap. They are removed through a sale
 * animation, after which the card list is rebuilt from the layout's children.
 * UpdateHireMemberField shows the hire row and its cost only while unowned upgrades remain.
 */
using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class AscendTeamMemberItemsController : MenuObject {

    /// <summary>
    /// Set in Awake, so the last instance to wake replaces any earlier one.
    /// </summary>
    public static AscendTeamMemberItemsController instance;

    public GameObject ascendTeamMemberItemPrefab;
    public GameObject hireNewMemberField;
    public GameObject scrollView;
    public VerticalLayoutGroup verticalLayoutGroup;

    public TextManager hireNewAscendMemberCost;

    public Image hireNewAscendMemberButtonImage;
    public InfoPopupController infoPopup;
    public TextManager ascendValue;

    public AudioSource buyNewCrewSound;

    /// <summary>
    /// Cards in list order, which need not match their order in the hierarchy: the AscendBase
    /// overload inserts each card at the front of the list, while its object goes to the end of the
    /// layout.
    /// </summary>
    private System.Collections.Generic.List<AscendTeamMemberItem> ascendTeamMemberItems = new System.Collections.Generic.List<AscendTeamMemberItem>();


    public GameObject holder;
    public GameObject unlockFade;
    public HireTheCrewCardsScript hireNewMemberAnim;

    /// <summary>
    /// True from the start of a sale until its animation has finished and the list has been
    /// rebuilt.
    /// </summary>
    [HideInInspector]
    public bool animActive = false;


	private void Awake()
	{
        instance = this;
	}

    void OnDestroy()
    {
        PlayerAmountController.Instance.AscendAction -= RefreshAscendValue;
        PlayerAmountController.Instance.AscendAction -= RefreshAscendMembers;
        PlayerAmountController.Instance.AscendAction -= UpdateHireMemberField;
    }

    public void Init()
    {
        var ascends = AscendManager.GetAscends();

        for (int i = 0; i < ascends.Count; i++) {
            AddAscendTeamMemberItem(ascends[i]);
        }

        UpdateHireMemberField();

        PlayerAmountController.Instance.AscendAction += RefreshAscendValue;
        PlayerAmountController.Instance.AscendAction += RefreshAscendMembers;
        PlayerAmountController.Instance.AscendAction += UpdateHireMemberField;

        RefreshAscendValue();
    }

    /// <summary>
    /// The value returned by AscendManager.BuyNewAscend is passed to the hire animation.
    /// </summary>
    public void HireNewAscendMember()
    {
        if (AscendManager.CanBuyNewAscend())
        {
            hireNewMemberAnim.StartAnim(AscendManager.BuyNewAscend());
        }
    }

    /// <summary>
    /// Rebuilds the list from the layout's children. GetComponentsInChildren skips inactive objects
    /// by default, so a card that was deactivated just before this call is not picked up.
    /// </summary>
    void RefreshAscends()
    {
        ascendTeamMemberItems = new System.Collections.Generic.List<AscendTeamMemberItem>();

		var ascends = verticalLayoutGroup.GetComponentsInChildren<AscendTeamMemberItem>();

        foreach(var ascend in ascends) {
			ascendTeamMemberItems.Add(ascend);
        }
    }

    public void RefreshAscendValue()
    {

        ascendValue.SetText(string.Format("{0}  {1}", "{0}", PlayerAmountController.Instance.AscendAmount.GetAmount()), IconIndex.Ascend);
    }


    /// <summary>
    /// Sets local z to 0 and scale to one after parenting under the layout, then inserts the card
    /// at the front of the list.
    /// </summary>
    public void AddAscendTeamMemberItem(AscendBase ascend)
    {
        GameObject temp = Instantiate(ascendTeamMemberItemPrefab, verticalLayoutGroup.transform);

        temp.SetActive(true);
        RectTransform _rectTransform = temp.GetComponent<RectTransform>();
        Vector3 pos = _rectTransform.localPosition;
        pos.z = 0;
        _rectTransform.localPosition = pos;

        temp.transform.localScale = new Vector3(1,1,1);


            AscendTeamMemberItem item = temp.GetComponent<AscendTeamMemberItem>();
            item.Init(ascend);
            item.InfoPopup = infoPopup;
            ascendTeamMemberItems.Insert(0, item);

        UpdateHireMemberField();
    }

    /// <summary>
    /// Places the card at the top of the layout with sibling index 0 and clears the unlock text,
    /// particle and waiting flag so it appears already revealed. It then appends the card to the
    /// list and saves the ascend order.
    /// </summary>
    public void AddAscendTeamMemberItem(int id)
    {
        GameObject temp = Instantiate(ascendTeamMemberItemPrefab, verticalLayoutGroup.transform);

        temp.SetActive(true);

        AscendTeamMemberItem item = temp.GetComponent<AscendTeamMemberItem>();
        item.Init(AscendManager.GetAscendBaseById(id));
        RectTransform _rectTransform = temp.GetComponent<RectTransform>();
        Vector3 pos = _rectTransform.localPosition;
        pos.z = 0;
        _rectTransform.localPosition = pos;

        temp.transform.SetSiblingIndex(0);
        item.textToUnlock.SetActive(false);
        item.newMemberParticle.SetActive(false);
        item.waitingForTap = false;
        item.transform.localScale = Vector3.one;
        item.InfoPopup = infoPopup;
        ascendTeamMemberItems.Add(item);



        UpdateHireMemberField();

        AscendManager.SaveAscendOrder();
    }

    /// <summary>
    /// Reveal sequence for a newly hired card. Scrolling is disabled, the blur and fade are shown,
    /// and the card is dark and without text while a wait sound loops. The coroutine then waits
    /// frame by frame until the card's ShowPopup clears waitingForTap, and afterwards restores the
    /// texts, colour, sound and scrolling and saves the order.
    /// </summary>
    IEnumerator AddNewAscend(int id)
    {
        scrollView.GetComponent<ScrollRect>().enabled = false;

        GameObject temp = Instantiate(ascendTeamMemberItemPrefab, verticalLayoutGroup.transform);

        RectTransform _rectTransform = temp.GetComponent<RectTransform>();
        temp.transform.localPosition = Vector3.zero;

        Animation itemAnimation = temp.GetComponent<Animation>();
        itemAnimation.Play("New_member_waiting_for_tap_anim");


        GameController.Instance.addBlurOnWindow();
        unlockFade.SetActive(true);

        temp.SetActive(true);


        AscendTeamMemberItem item = temp.GetComponent<AscendTeamMemberItem>();
        item.HideTexts();
        item.textToUnlock.SetActive(true);
        item.waitingForTap = true;

        item.audioSource.clip = item.waitSound;
        item.audioSource.loop = true;
        item.audioSource.Play();

        // Init runs after HideTexts and does not change visibility, so the labels are filled in
        // but stay hidden.
        item.Init(AscendManager.GetAscendBaseById(id));
        item.teamMemberPortrait.color = Color.black;

        scrollView.GetComponent<ScrollRect>().verticalNormalizedPosition = 1;
        var scrollViewRect = scrollView.transform.localPosition;
        // Moves the scroll view down by 0, 20, ... 140 units over eight frames, then snaps it back
        // to its starting position.
        for (int i = 0; i < 149 - 8; i += 20)
        {
            scrollView.transform.localPosition = scrollViewRect - new Vector3(0, i, 0);
            yield return null;
        }
        scrollView.transform.localPosition = scrollViewRect;


        _rectTransform.SetParent(verticalLayoutGroup.transform);

        temp.transform.SetSiblingIndex(0);

        // ShowPopup on the card clears this flag, so the sequence waits here until the player taps
        // the card.
        while (item.waitingForTap)
        {
            yield return null;
        }

        item.textToUnlock.SetActive(false);

        unlockFade.SetActive(false);
        GameController.Instance.removeBlurOnWindow();

        item.ShowTexts();

        itemAnimation.Play("New_member");

        item.audioSource.Stop();
        item.audioSource.loop = false;
        item.audioSource.clip = item.newMember;
        item.audioSource.Play();

        item.teamMemberPortrait.color = Color.white;

        item.InfoPopup = infoPopup;

        ascendTeamMemberItems.Add(item);
        scrollView.GetComponent<ScrollRect>().enabled = true;

        UpdateHireMemberField();

        AscendManager.SaveAscendOrder();
    }

    /// <summary>
    /// Finds the card by reference to the same AscendBase. Destroy takes effect at the end of the
    /// frame, so the card is also deactivated at once, which keeps RefreshAscends from finding it
    /// again.
    /// </summary>
    public void RemoveAscendTeamMemberItem(AscendBase ascend)
    {
        System.Int32 index = 0;
        bool isExist = false;
        
        foreach(var item in ascendTeamMemberItems) {
            if(item.ascendBase == ascend) {
                isExist = true;
                break;
            }
            index++;
        }

        if(isExist) {
            ascendTeamMemberItems[index].Remove();
            ascendTeamMemberItems[index].gameObject.SetActive(false);
            ascendTeamMemberItems.Remove(ascendTeamMemberItems[index]);
        }
        RefreshAscends();
        UpdateHireMemberField();
    }

    /// <summary>
    /// Finds the card by upgrade id and passes its index to SellAscendAnim; the card is removed
    /// only when that animation finishes.
    /// </summary>
    public void RemoveAscendTeamMemberItem(int id)
    {
        animActive = true;

        System.Int32 index = 0;
        bool isExist = false;

        foreach (var item in ascendTeamMemberItems)
        {
            if (item.ascendBase.upgradeid == id)
            {
                isExist = true;
                break;
            }
            index++;
        }

        if (isExist)
        {
            StartCoroutine("SellAscendAnim", index);
        }

    }

    IEnumerator SellAscendAnim(int index)
    {
        ascendTeamMemberItems[index].animations.Play("sale_member_anim");

        ascendTeamMemberItems[index].audioSource.clip = ascendTeamMemberItems[index].sellMember;

        ascendTeamMemberItems[index].audioSource.Play();

        // Waits for the full length of the sale clip before destroying the card.
        yield return new WaitForSeconds(ascendTeamMemberItems[index].animations.GetClip("sale_member_anim").length);
        ascendTeamMemberItems[index].Remove();
        UpdateHireMemberField();
        // Waits one more frame so the destroyed card is gone before RefreshAscends collects the
        // remaining children.
        yield return null;
        RefreshAscends();
        animActive = false;
    }

    /// <summary>
    /// Re-initialises every card with a matching upgrade id from the current base in AscendManager.
    /// </summary>
    public void UpdateAscendTeamMemberItem(int id)
    {
        foreach (var item in ascendTeamMemberItems)
        {
            if (item.ascendBase.upgradeid == id)
            {
                item.Init(AscendManager.GetAscendBaseById(id));
                item.InfoPopup = infoPopup;
            }
        }

    }

    /// <summary>
    /// With no unowned upgrades left, the hire row is hidden and the scroll view fills its parent.
    /// Otherwise the row is shown and the scroll view's top edge moves down 150 units to make room
    /// for it.
    /// </summary>
    void UpdateHireMemberField()
    {
        if (AscendManager.GetNotOwnedAscendUpgradesIds().Count == 0)
        {
            hireNewMemberField.SetActive(false);
            scrollView.GetComponent<RectTransform>().offsetMin = new Vector2(0, 0);
            scrollView.GetComponent<RectTransform>().offsetMax = new Vector2(0, 0);
        }
        else
        {
            hireNewMemberField.SetActive(true);
            scrollView.GetComponent<RectTransform>().offsetMin = new Vector2(0, 0);
            scrollView.GetComponent<RectTransform>().offsetMax = new Vector2(0, -150);


            BigNumber cost;
            // When GetNewAscendCost returns false, the cost text and button sprite keep their
            // previous state.
            if (AscendManager.GetNewAscendCost(out cost))
            {
                if (cost <= PlayerAmountController.Instance.AscendAmount)
                {
                    hireNewAscendMemberButtonImage.sprite = SpriteHolder.instance.greenButtonSprite;
                    hireNewAscendMemberCost.SetText(string.Format("{0}{1}", "{0}", cost.GetAmount()), IconIndex.Ascend);

                }
                else
                {
                    hireNewAscendMemberButtonImage.sprite = SpriteHolder.instance.grayButtonSprite;
                    hireNewAscendMemberCost.SetText(string.Format("{0}{1}", "{0}", cost.GetAmount()), IconIndex.GrayAscend);
                }
            }
            else
            { }
        }



    }
    private void RefreshAscendMembers()
    {
        for (int i = 0; i < ascendTeamMemberItems.Count; i++)
        {
            ascendTeamMemberItems[i].UpdateAscendValues();
        }

    }

    /// <summary>
    /// Cards still waiting for their reveal tap get their waiting animation and sound restarted,
    /// since Close stops the audio of every card.
    /// </summary>
    public override void Show()
    {
        base.Show();
        RefreshAscendMembers();
        UpdateHireMemberField();

        AscendTeamMemberItem[] items = verticalLayoutGroup.GetComponentsInChildren<AscendTeamMemberItem>();

        foreach(var i in items) {
            if (i.waitingForTap) {
                i.animations.Play("New_member_waiting_for_tap_anim");
                i.audioSource.Play();
            }
        }
        
    }

    /// <summary>
    /// Resets each card's scale, particles, glows and audio so a reopened list starts from a still
    /// state.
    /// </summary>
    public override void Close()
    {
        base.Close();

        AscendTeamMemberItem[] items = verticalLayoutGroup.GetComponentsInChildren<AscendTeamMemberItem>();

        foreach (var i in items)
        {
            i.transform.localScale = Vector3.one;
            i.newMemberParticle.SetActive(false);
            if (i.upgradeParticle != null)
            {
                i.upgradeParticle.SetActive(false);
            }
            i.upgradeGlows.SetActive(false);
            i.audioSource.Stop();
        }

    }

   

}
