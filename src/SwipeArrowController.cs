/*
 * Shows animated swipe hint arrows for one direction at a time. Each ActiveSwipe method first
 * clears all three animator flags and direction fields. Then, unless the trophy is activated, it
 * enables the arrows and sets its own flag; the sound plays in either case unless it is already
 * playing. DisableAnimator turns the animator off and hides the arrows after 1.5 seconds.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SwipeArrowController : MonoBehaviour {
	public static SwipeArrowController instance;

    private const string swipeUp = "swipeUp";
    private const string swipeLeft = "swipeLeft";
    private const string swipeRight = "swipeRight";
    
    public List<GameObject> arrowGo;
	public Animator swipeArrowAnimator;
	public bool isUpActive;
	public bool isLeftActive;
	public bool isRightActive;
	public AudioSource sound;


	public Image[] swipeTexts;



	void Awake(){
		instance = this;
	}

	void Start () {
		DeactiveAll ();

	}

	public void ActiveSwipeLeft () {
		DeactiveAll ();
		if (!Trophy.instance.activated) {
			EnableArrows ();
			swipeArrowAnimator.SetBool (swipeLeft, true);
			isLeftActive = true;
		}

		if (!sound.isPlaying)
			sound.Play ();
	}


	public void ActiveSwipeRight () {
		DeactiveAll ();
		if (!Trophy.instance.activated) {
			EnableArrows ();
			swipeArrowAnimator.SetBool (swipeRight, true);
			isRightActive = true;
		}
		if (!sound.isPlaying)
			sound.Play ();

	}

	public void ActiveSwipeUp () {
		DeactiveAll ();
		if (!Trophy.instance.activated) {
			EnableArrows ();
			swipeArrowAnimator.SetBool (swipeUp, true);
			isUpActive = true;
		}
		if (!sound.isPlaying)
			sound.Play ();

	}

	/// <summary>
	/// Only a true argument stops the sound; the arrows stay visible and the animator stays
	/// enabled.
	/// </summary>
	public void DeactiveAll (bool fource = false) {
		if (fource)
			sound.Stop ();
		isUpActive = false;
		isLeftActive = false;
		isRightActive = false;
		swipeArrowAnimator.SetBool (swipeUp , false);
		swipeArrowAnimator.SetBool (swipeLeft , false);
		swipeArrowAnimator.SetBool (swipeRight, false);


	}

	public void DisableAnimator(){
		// Invoke calls Disable by name after 1.5 seconds.
		Invoke("Disable", 1.5f);
	}

	void EnableArrows(){
		// The localized swipe sprite is reapplied each time the arrows are enabled.
		SetText();

		int count = arrowGo.Count;
		for(int i=0; i< count; i++){
			arrowGo[i].SetActive(true);
		}
		swipeArrowAnimator.enabled = true;
	}

	void Disable(){
		swipeArrowAnimator.enabled = false;
		int count = arrowGo.Count;
		for(int i=0; i<count; i++){
			arrowGo[i].SetActive(false);
		}
	}

	void SetText(){
		Sprite swipeSprite = SpriteHolder.instance.GetLocalizedSprite(LanguageSpriteType.SwipeSprite);
		for(int i=0; i< swipeTexts.Length; i++){
			swipeTexts[i].sprite = swipeSprite;
		}
	}
}
