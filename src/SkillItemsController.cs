/*
 * Builds and runs the skill list screen: Init instantiates one SkillItem per skill from the prefab
 * and sets up a cash label that counts toward the player's soft currency. Show refreshes every row
 * and subscribes RefreshButtons and RefreshSoftValue to the soft currency event. Close removes
 * those handlers and stops the counter, so Show and Close must stay paired. Update rewrites the
 * cash text each frame, but only while the animator is counting.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using MIVEFEN;


/// <summary>
/// Init skill list
/// </summary>
public class SkillItemsController : MenuObject{
	public static SkillItemsController instance;

	private List<SkillItem> skills;
	public GameObject skillItemPrefab;
	public AscendPaneController ascendPane;
	public ScrollRect ScrollView;
	public VerticalLayoutGroup verticalLayoutGroup;
	public TextManager cash;

	public BigNumberAnimator skillsAnimator;
	public SkillInfoPane skillInfo;

	public AscendButtonController ascendButton;

	public override void Show () {
		base.Show ();
		RefreshButtons ();
		RefreshSoftValue ();
		RefreshSkills ();
        ascendButton.Refresh();
        PlayerAmountController.Instance.SoftAction += RefreshButtons;
		PlayerAmountController.Instance.SoftAction += RefreshSoftValue;

	}


	void Awake () {
		instance = this;
		// The list must exist before Init or any refresh runs.
		skills = new List<SkillItem> ();
	}

	public override void Close () {
		base.Close ();
		PlayerAmountController.Instance.SoftAction -= RefreshButtons;
		PlayerAmountController.Instance.SoftAction -= RefreshSoftValue;
		skillsAnimator.StopAnimation ();
	}

	public void Init () {
		// Each item is initialised with the loop index, so list position i holds skill i, which
		// GetSkillItem relies on.
		for (int i = 0; i < SkillsDataContainer.Instance.GetSkillsCount(); i++) {
			GameObject go = Instantiate (skillItemPrefab, verticalLayoutGroup.transform);
			RectTransform rect = go.GetComponent<RectTransform> ();
			Vector3 vec = rect.localPosition;
			// After parenting, depth is zeroed and the scale is reset to one.
			vec.z = 0;
			rect.localPosition = vec;
			go.transform.localScale = new Vector3 (1, 1, 1);
			SkillItem skillItem = go.GetComponent<SkillItem> ();
			skillItem.Init (i);
			skillItem.skillInfo = skillInfo;
			skills.Add (skillItem);
		}
		// The double braces keep a literal {0} for the icon that TextManager inserts, and the
		// animator's starting value fills the second slot.
		cash.SetText (string.Format("{{0}}  {0}", 
			skillsAnimator.SetValue (PlayerAmountController.Instance.SoftAmount)), IconIndex.Cash);
		RefreshSoftValue ();
		RefreshButtons ();
	}

	public SkillItem GetSkillItem (int index) {
		return skills [index];
	}

	public void RefreshSoftValue () {
		// This only sets the target; the shown number catches up through Update.
		skillsAnimator.SetDesiredNumber (PlayerAmountController.Instance.SoftAmount);
	}

	void Update () {
		if (skillsAnimator.IsAnimating ()) {
			cash.SetText (string.Format("{{0}}  {0}", skillsAnimator.ComputedValueString ()), IconIndex.Cash);
		}
	}


	/// <summary>
	/// Subscribed to the soft currency event, so each row's button sprite and cost follow the
	/// player's balance.
	/// </summary>
	public void RefreshButtons () {
		for (int i = 0; i < skills.Count; i++) {
			skills [i].Refresh ();
		}
	}

	public void RefreshSkills () {
		for (int i = 0; i < skills.Count; i++) {
			skills [i].UpdateValues ();
		}
	}
    public void AscendReset(bool force = false) {
        ascendPane.Show(force);
    }
}
