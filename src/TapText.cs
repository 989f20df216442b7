/*
 * A pooled label that rises and grows, then drops and shrinks, and returns itself to the pool.
 * Start builds one reusable sequence: 0.3 seconds moving up 5 units while scaling to 2, then 0.2
 * seconds moving down 2 units while scaling to 0.1. Set colours the text and plays the sequence.
 * Cleanup rewinds it, restores the scale and hands the object back to GamePrefabHolder.
 */
using DG.Tweening;
using UnityEngine;
using MIVEFEN;

/// <summary>
/// Climbing text in game after "tap"
/// </summary>
public class TapText : MonoBehaviour {
	public float lifeTime;
	public float distance;

	public TextMesh textTM;
	public Color gearUpColor;
	public Color nitrousColor;

	public AudioSource audioSource;
	public AudioClip tapSound;
	public AudioClip criticalTapSound;
	public GameObject tapCash;

	private Vector3 initialScale;

	readonly private Vector3 moveVectorUp = new Vector3(0f, 5f, 0f);
	readonly private Vector3 moveVectorDown = new Vector3(0f, -2f, 0f);

	Sequence seq;
	void Start () {
		Transform localTransform = this.transform;
		initialScale = localTransform.localScale;

		seq = DOTween.Sequence();
		seq.Append(localTransform.DOBlendableLocalMoveBy(moveVectorUp, 0.3f)
			.SetEase(Ease.OutSine));
		seq.Join(localTransform.DOScale(2.0f*Vector3.one,0.3f)
			.SetEase(Ease.OutSine));
		seq.Append(localTransform.DOBlendableLocalMoveBy(moveVectorDown, 0.2f)
			.SetEase(Ease.Linear));
		seq.Join(localTransform.DOScale(0.1f, 0.2f)
			.SetEase(Ease.OutSine));
		seq.OnComplete(Cleanup);
		// Turning off autokill keeps the sequence after it completes, so Set can replay it each
		// time the label is reused.
		seq.SetAutoKill(false);
	}

	void OnDisable(){
		StopAllCoroutines ();
	}

	public void Set(string newText, TapTextType type){
		// The cash icon shows only while skill 4 is active in game or skill 5's ad boost is on,
		// and the progress bar is not blocking animations.
		if ((GameController.Instance.skills[4].isActive || SkillsManager.GetSkillAdActive(SkillID.Skill_5)) && !ProgressBarController.instance.BlockAnimation) {
			tapCash.SetActive(true);
		} else {
			tapCash.SetActive(false);
		}
		this.textTM.text = newText;
		if (type == TapTextType.GearUp)
			textTM.color = gearUpColor;
		else
			textTM.color = nitrousColor;
		seq.Play();
	}

	public void PlaySound(TapTextType type){
		// Does nothing when the AudioSource is disabled.
		if (!audioSource.enabled)
			return;
		if (type == TapTextType.GearUp)
			audioSource.clip = tapSound;
		else
			audioSource.clip = criticalTapSound;
		audioSource.Play();
	}



	void Cleanup(){
		seq.Rewind(true);
		tapCash.SetActive(false);
		// Restores the scale saved in Start before the object goes back to the pool.
		transform.localScale=initialScale;
		GamePrefabHolder.instance.ReturnTapText(this);
	}
	
}
