/*
 * Builds and runs a scrolling achievements panel. Init creates one item per enabled achievement
 * id, gives each a type handler, and starts a coroutine that refreshes the items about once a
 * second. Show and Close slide the panel in and out with DOTween, turn raycasting and interaction
 * on or off, and switch the main camera off shortly after the panel covers the screen.
 * Refresh(true) updates everything at once, while Refresh() only flags the coroutine to do it on
 * its next pass. The collect-all button and the menu notification are lit whenever any item can
 * upgrade.
 */
using System.Collections.Generic;
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using MIVEFEN.Localization;
using MIVEFEN;

public class AchievmentPaneController : MonoBehaviour, IClose, IGuiControl 
{
	/// <summary>
	/// Created in Init, so Show, Refresh, CollectAll and HidingParticles need Init to have run
	/// first. Items are stored in creation order, so when some ids are disabled a list index can
	/// differ from the item's id.
	/// </summary>
	private List<AchievmentItem> items;

	public GraphicRaycaster canvasParent;
	public CanvasGroup group;
	public ScrollRect scrollRect;
	public GameObject achievmentPrefab;
	public RectTransform achievmentsParent;
	public Text complited;
	public LocalizedLabel performanceBonus;
	public Text bonusValueText;
	private RectTransform rectTransform;
	public LocalizedLabel descriptionText;
	public Button collectAllButton;
	/// <summary>
	/// Added to the content's scroll position in HidingParticles before it is split into rows.
	/// </summary>
	private float topOffset = -30;
	bool visible;

	/// <summary>
	/// canRefresh and refreshTimer are shared by the coroutine and Refresh: either a timer expiry
	/// or a Refresh() call sets the flag, and a forced Refresh clears it and restarts the
	/// one-second wait.
	/// </summary>
	bool canRefresh;
	float refreshTimer;

    /// <summary>
    /// The item is refreshed before SetEvent assigns its achieType, so this first refresh runs
    /// without a handler.
    /// </summary>
    private AchievmentItem InstantiateAchievment(int id)
	{
		GameObject achiement = Instantiate(achievmentPrefab, achievmentsParent);
		achiement.SetActive(true);
		AchievmentItem achievementItem = achiement.GetComponent<AchievmentItem>();
		achievementItem.SetID(id);
		achievementItem.controller = this;
		RefreshItem(achievementItem);
		items.Add(achievementItem);

		return achievementItem;
	}

	/// <summary>
	/// Blocks the bar animation and hides the full-bar glow on every item, so no glow stays visible
	/// while the panel is closed.
	/// </summary>
	private void DeactiveGlow()
	{
		for(int i = 0;i<items.Count;i++)
		{
			if(items[i].fullBarAnim != null ){
				items[i].animBlock = true;
			}
			items[i].fullBarAnim.SetActive(false);
		}
	}
	/// <summary>
	/// Does nothing unless the group is interactable, which Show turns on and Close turns off. Text
	/// and stars are therefore only rebuilt while the panel is open.
	/// </summary>
	void RefreshItem(AchievmentItem it){
		if(group.interactable){
			
			int id = it.id;
			it.SetStarts(AchievmentManager.Instance.GetLevel(id));
			it.description.localizationId = AchievmentManager.Instance.GetDescription(id);
			// For id 3 the description parameter is a localized league title rather than a number:
			// an amount of 2 looks up "main_league2_title".
			if(id == 3){
				it.description.localizationParams[0] = 
					LocalizationManager.GetText(
						string.Format("main_league{0}_title",
						AchievmentManager.Instance.GetAmountReq(id).GetAmount()));
			}
			else
			{
				it.description.localizationParams[0] = AchievmentManager.Instance.GetAmountReq(id).GetAmount();
			}
			it.description.Refresh();
			
			it.RefreshButton();
			it.UpdateProgressBar();
			it.UpdateButton();
		}
	}
	/// <summary>
	/// Any AchievmentType without a case leaves achieType null, and such items are skipped by the
	/// upgrade checks and by CollectAll.
	/// </summary>
	private void SetEvent(AchievmentItem item, AchievmentType id)
	{
		switch(id)
		{
			case AchievmentType.Performance:
				item.achieType = new PerformanceAchievment();
				break;
			case AchievmentType.CollectSoft:
				
				item.achieType = new CashAchievment();
				break;
			case AchievmentType.NormalOpponent:
				item.achieType = new NormalOpponentAchievment();
				break;
			case AchievmentType.Tap:
				item.achieType = new TapAchevment();
				break;
			case AchievmentType.Skill:
				item.achieType = new SkillAchievment();
				break;
			case AchievmentType.Cards:
				item.achieType = new CardAchievment();
				break;
			case AchievmentType.UniqueCard:
				item.achieType = new UniqueCardAchievment();
				break;
			case AchievmentType.Ascend:
				item.achieType = new AscendAchievment();
				break;
			case AchievmentType.Nitro:
				item.achieType = new NitroAchievment();
				break;
			case AchievmentType.GrandPrix:
				item.achieType = new GrandPrixAchievment();
				break;
			case AchievmentType.Trophy:
				item.achieType = new TrophyAchievement();
				break;
			case AchievmentType.Cars:
				item.achieType = new CarAchievement();
				break;
			case AchievmentType.Tournament:
				item.achieType = new TournamentAchievement();
				break;
		}
	}
	/// <summary>
	/// Runs every frame for the component's lifetime. refreshTimer counts down, and once it drops
	/// below 0 the next frame does a full pass. A pass yields one frame per item, so 13 items are
	/// spread over 13 frames. While the panel is hidden, only the progress bars are updated.
	/// </summary>
	private IEnumerator UpdateAchievments()
	{
		while(true)
		{
			refreshTimer-=Time.deltaTime;
			
			if(canRefresh)
			{
				canRefresh = false;
				bool canUpgrade = false;
				for(int i = 0;i<items.Count;i++)
				{
					if(visible){
						RefreshItem(items[i]);
					}else{
						items[i].UpdateProgressBar();
					}

					if(items[i].achieType != null)
						{
							if(items[i].achieType.CanUpgrade())
							{
								canUpgrade = true;
							}
							if(items[i].achieType.CanUpgradeExternal())
							{
								 ExternalAchievementsManager.Instance.UnlockAchievement((AchievmentType)i);
							}
						}
						// This yield spreads the per-item work over frames; meanwhile the timer
						// keeps counting down on later ticks.
						yield return null;
				}
				// The button and notification reflect whether any item could upgrade during this
				// pass.
				if(canUpgrade)
				{
					collectAllButton.interactable = true;
					collectAllButton.image.sprite = SpriteHolder.instance.orangeButtonSprite;
					GUIController.instance.achievementsNotification.SetActive(true);
				}else
				{
					collectAllButton.interactable = false;
					collectAllButton.image.sprite = SpriteHolder.instance.grayButtonSprite;
					GUIController.instance.achievementsNotification.SetActive(false);
				}
				if(visible)
				{
					// Example: a per-level bonus of 0.01 and a level sum of 12 gives 12, shown as
					// "+12%".
					float bonus = StartParametersContainer.AchievementPreformancebonus*100*AchievmentManager.Instance.GetLevelsSum();
					string complited1 = string.Format("{0}/{1}",AchievmentManager.Instance.GetLevelsSum(),AchievmentManager.Instance.GetMaxLevelSum());
					complited.text = string.Format(LocalizationManager.GetText("achievments_completed"),complited1);
					performanceBonus.localizationId ="achievments_bonus_name";
					// The label gets an empty parameter; the numeric bonus is written to
					// bonusValueText instead.
					performanceBonus.localizationParams[0] = string.Format("");
					bonusValueText.text = string.Format("+{0}%",bonus.ToString());
					performanceBonus.Refresh();
				}
				
				
			}
			// The next pass comes one second later, counted after any frames the item loop took.
			if(refreshTimer<0)
			{
				canRefresh = true;
				refreshTimer = 1;
			}
			yield return null;
		}
	}
	/// <summary>
	/// Must run before the panel is shown. Only ids below 13 are considered, even if the container
	/// holds more achievements.
	/// </summary>
	public void Init()
	{
		items = new List<AchievmentItem>();

        int achCount = AchievmentsContainer.Instance.GetAchievmentsCount();
        if(achCount> 13)
        {
            achCount = 13;
        }
        for(int i = 0; i<achCount;i++)
        {
            bool enabledAchiev = AchievmentManager.Instance.IsAchievEnabled(i);
            if (enabledAchiev)
            {
                AchievmentItem item = InstantiateAchievment(i);
                SetEvent(item,(AchievmentType)i);
            }
        }

        rectTransform = GetComponent<RectTransform>();

		DeactiveGlow();
		// Started by name, which lets it be stopped by the same string.
		StartCoroutine("UpdateAchievments");

		// Example: a bonus of 0.01 becomes "1%" in the description.
		float bonusCount = StartParametersContainer.AchievementPreformancebonus * 100;
		descriptionText.localizationParams[0] = string.Format("{0}%",bonusCount);
		descriptionText.Refresh();
	}

	/// <summary>
	/// Cancelling the pending HideCam keeps the camera on if the panel closes within 0.6 s of
	/// opening.
	/// </summary>
	public void OnHide(){
		MainCam.instance.EnableCamera();
		CancelInvoke("HideCam");
	}
	void HideCam(){
		MainCam.instance.DisableCamera();
	}
	/// <summary>
	/// The 0.6 s delay lets the 0.5 s slide-in finish before the camera behind the panel is
	/// switched off.
	/// </summary>
	public void OnShow(){
		Invoke("HideCam",0.6f);
	}
	/// <summary>
	/// visible and group.interactable are set before Refresh(true), so the items and summary texts
	/// are rebuilt on this call. Stopping alphaTo0 keeps a fade left over from a recent Close from
	/// hiding the reopened panel.
	/// </summary>
	public void Show() {
		visible = true;
		GUIController.instance.WillShowFullScreenWindow();
		OnShow();
		canvasParent.enabled = true;
		ProgressBarController.instance.BlockAnimation = true;
		StopCoroutine("alphaTo0");
		group.alpha = 1;
		group.interactable = true;
		group.blocksRaycasts = true;
		// Kills any running slide so the new tween starts from the current position without
		// fighting an earlier one.
		rectTransform.DOKill();
		rectTransform.DOLocalMoveY(0,0.5f);
		
		Refresh(true);
		if(scrollRect != null){
			scrollRect.enabled = true;
		}

		StartCoroutine("HideLockers");
		GameController.Instance.AddFullScreenWindow();
	}

	IEnumerator HideLockers()
	{
		yield return new WaitForSeconds(0.35f);
		MenuPanel.instance.lockerController.HideLockers();
	}
	/// <summary>
	/// Slides the panel up by the main canvas height, and zeroes its alpha once the 0.5 s slide
	/// ends.
	/// </summary>
	public void Close() {
		visible = false;
		GUIController.instance.WillHideFullScreenWindow();
		OnHide();
		canvasParent.enabled = false;
		ProgressBarController.instance.BlockAnimation = false;
		group.interactable = false;
		group.blocksRaycasts = false;
		GUIController.instance.RemoveFromBakcQueue();
		rectTransform.DOKill();
		rectTransform.DOLocalMoveY(GUIController.instance.mainCanvas.rect.height,0.5f);
		StartCoroutine("alphaTo0");
		DeactiveGlow();
		if(scrollRect != null){
			scrollRect.enabled = false;
		}
		MenuPanel.instance.SetLockers();
		
		GameController.Instance.RemoveFullScreenWindow();
	}
	private IEnumerator alphaTo0()
	{
		yield return new WaitForSeconds(0.5f);
		group.alpha = 0;
	}
	/// <summary>
	/// Without forceRefresh it only sets the flag, and the coroutine does the work on its next
	/// frame. A forced refresh updates every item now, then resets the timer so the coroutine waits
	/// a full second before its next pass.
	/// </summary>
	public void Refresh(bool forceRefresh = false)
	{
		if(!forceRefresh)
		{
			canRefresh = true;
			return;
		}
		bool canUpgrade = false;
		for(int i = 0;i<items.Count;i++)
		{
			if(forceRefresh){
				RefreshItem(items[i]);
			}
			
			if(items[i].achieType != null)
			{
				if(items[i].achieType.CanUpgrade())
				{
					canUpgrade = true;
				}
				if(items[i].achieType.CanUpgradeExternal())
				{
					 ExternalAchievementsManager.Instance.UnlockAchievement((AchievmentType)i);
				}
			}
		}
		if(canUpgrade)
		{
			collectAllButton.interactable = true;
			collectAllButton.image.sprite = SpriteHolder.instance.orangeButtonSprite;
			GUIController.instance.achievementsNotification.SetActive(true);
		}else
		{
			collectAllButton.interactable = false;
			collectAllButton.image.sprite = SpriteHolder.instance.grayButtonSprite;
			GUIController.instance.achievementsNotification.SetActive(false);
		}
		if(visible)
		{
			float bonus = StartParametersContainer.AchievementPreformancebonus*100*AchievmentManager.Instance.GetLevelsSum();
			string complited1 = string.Format("{0}/{1}",AchievmentManager.Instance.GetLevelsSum(),AchievmentManager.Instance.GetMaxLevelSum());
			complited.text = string.Format(LocalizationManager.GetText("achievments_completed"),complited1);
			performanceBonus.localizationId ="achievments_bonus_name";
			performanceBonus.localizationParams[0] = string.Format("");
			bonusValueText.text = string.Format("+{0}%",bonus.ToString());
			performanceBonus.Refresh();
		}
				
		canRefresh = false;
		refreshTimer = 1;
	}
	/// <summary>
	/// Upgrades each item repeatedly while its handler allows it, at most its max level times. With
	/// maxLevel 3, tempMax 1 to 3 may each upgrade and 4 stops the loop. A final forced refresh
	/// then redraws everything.
	/// </summary>
	public void CollectAll()
	{
		for(int i = 0;i<items.Count;i++)
		{
			bool canNext = true;
			int tempMax = 0;
			int maxLevel = AchievmentsContainer.Instance.GetMaxLevel(items[i].id);
			while(canNext)
			{
				if(items[i].achieType != null)
				{
					tempMax++;
					if(tempMax>maxLevel){
						break;
					}

					if(items[i].achieType.CanUpgrade())
					{
						items[i].PlayAnimCoroutine();
						AchievmentManager.Instance.UpgradeAchievment(items[i].id);
					}
					else
					{
						canNext = false;
					}
				}else
				{
					break;
				}
			}
		}
		Refresh(true);
	}

	/// <summary>
	/// Treats every 130 units of scroll as one row. Example: y 300 plus offset -30 gives 270, and
	/// 270/130 ≈ 2.08, so items 0 to 2 get their glow blocked and hidden while the rest are
	/// unblocked and redrawn.
	/// </summary>
	public void HidingParticles(){
		float n = achievmentsParent.anchoredPosition.y;
		n+=topOffset;
		for(int i = 0;i<items.Count;i++){
			if(n/130>=i){
				if(items[i].fullBarAnim.activeSelf){
					items[i].animBlock = true;
					items[i].fullBarAnim.SetActive(false);
				}
			}else{
				items[i].animBlock = false;
				items[i].UpdateProgressBar();
			}
		}
	}
}
