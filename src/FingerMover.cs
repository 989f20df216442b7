/*
 * Points a tutorial finger at UI targets, picked by enum index, by a fixed popup target, or by a
 * position written into the current target. Each setTarget overload sets target and calls Move,
 * which starts the MoveFinger coroutine. MoveFinger shows the object, plays the tap animation and
 * copies the target's anchors. It then places the finger at a start point and uses DOTween to move
 * it to the target over 0.5 s. It waits until other code sets clicked to true, then plays the idle
 * animation. lastPos carries the previous target position into the next move.
 */
using System.Collections;
using UnityEngine;
using DG.Tweening;

public class FingerMover : MonoBehaviour
{
    public RectTransform rectTransform;

    public RectTransform target;
    public Animator animator;
    public bool clicked;

    /// <summary>
    /// Indexed by (int)FingerTarget, so entries must follow the enum order from TapTap = 0;
    /// PopupClick (99) is never looked up here and uses popupTarget instead.
    /// </summary>
    public RectTransform[] targets;
    public RectTransform popupTarget;
    private bool popupOffsetApplied;

    public enum FingerTarget
    {
        TapTap = 0,

        OpenParts = 1,
        UpgradePart,
        CloseParts,

        OpenSkills,
        BuySkill,
        CloseSkills,
        UseSkill,

        OpenBooster,
        BuyPack,

        OpenAlbum,
        UpgradeCard,
        CloseAlbum,

        AscendButton,

        OpenGarage,
        GetBlueprints,
        UnlockCar,
        ChangeCar,
        CloseGarage,

        OpenBoss,
        BuyEngine,
        CloseBoss,

        BossFight,

        PopupClick = 99
    }

    public void setTarget(FingerTarget _target)
    {
        if (_target == FingerTarget.PopupClick)
        {
            target = popupTarget;
            // Adds (100, -100) on the first PopupClick call only, so repeated calls keep the same target.
            if (!popupOffsetApplied)
            {
                target.anchoredPosition += new Vector2(100, -100);
                popupOffsetApplied = true;
            }
        }
        else
            target = targets[((int)_target)];
        Move();
    }

    public void setTarget(Vector2 position)
    {
        // Rather than choosing a new target, this moves the RectTransform that is currently the
        // target, then sends the finger to it.
        target.anchoredPosition = position;
        Move();
    }

    public void setTarget(Vector3 position)
    {
        target.position = position;
        Move();
    }

    public void Move()
    {
        if (target == null)
            return;
        StartCoroutine("MoveFinger");
    }

    /// <summary>
    /// Computed once when the component is created, using integer division; a 1080x1920 screen
    /// gives (540, 960).
    /// </summary>
    private Vector2 screenCenter = new Vector2(Screen.width/2, Screen.height/2);
    private void SetFingerInCenter()
    {
        // The four Open* targets start from the screen center instead of from where the previous
        // move ended.
        if (target == targets[(int)FingerTarget.OpenParts] || 
            target == targets[(int)FingerTarget.OpenSkills] || 
            target == targets[(int)FingerTarget.OpenBooster] ||
            target == targets[(int)FingerTarget.OpenBoss] )
            lastPos = screenCenter;

        if (target == targets[(int)FingerTarget.CloseAlbum])
        {
            // The negative x scale mirrors the finger for CloseAlbum; nothing in this method sets
            // the scale back.
            rectTransform.localScale = new Vector3(-50, 50, 1);
            lastPos = new Vector2(-500, -300);
        }

        rectTransform.anchoredPosition = lastPos;
    }

    private Vector2 lastPos;
    private IEnumerator MoveFinger()
    {
        clicked = false;
        gameObject.SetActive(true);
        animator.Play("TutorialTapFingerBottom");
        rectTransform.anchorMin = target.anchorMin;
        rectTransform.anchorMax = target.anchorMax;
        SetFingerInCenter();
        // CloseAlbum tweens to the fixed point (-45, -35) instead of to the target's own position.
        if (target == targets[(int)FingerTarget.CloseAlbum])
            rectTransform.DOAnchorPos(new Vector2(-45f, -35f), 0.5f);
        else
            rectTransform.DOAnchorPos(target.anchoredPosition, 0.5f);
        // Stored as soon as the tween starts, not when it ends, so the next move's starting point
        // is this target.
        lastPos = target.anchoredPosition;
        while (!clicked)
            yield return null;

        animator.Play("TutorialTapFingerIdle");
    }
}
