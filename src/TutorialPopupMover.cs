/*
 * Makes a popup bob up and down by 3 units around its anchored position using DOTween. OnEnable
 * takes the endpoints from the current position and starts an endless loop, and OnDisable stops
 * that loop by name. Each tween lasts 0.5 s but the next one starts after 0.4 s, so the motion
 * turns back before reaching each end.
 */
using System.Collections;
using UnityEngine;
using DG.Tweening;

public class TutorialPopupMover : MonoBehaviour
{
    RectTransform rectTransform;
    Vector2 pos1, pos2;
    int moveRange = 3;
    float moveTime = 0.5f;

    private void Awake()
    {
        rectTransform = gameObject.GetComponent<RectTransform>();
        pos1 = rectTransform.anchoredPosition + new Vector2(0, moveRange);
        pos2 = rectTransform.anchoredPosition - new Vector2(0, moveRange);
    }

    private void OnEnable()
    {
        refreshPos();
        StartCoroutine("TutorialPopupAnim");
    }
    private void OnDisable()
    {
        StopCoroutine("TutorialPopupAnim");
    }

    public void refreshPos()
    {
        // For a popup at y = 100 this gives the endpoints 103 and 97.
        pos1 = rectTransform.anchoredPosition + new Vector2(0, moveRange);
        pos2 = rectTransform.anchoredPosition - new Vector2(0, moveRange);
    }

    private IEnumerator TutorialPopupAnim()
    {
        while (true)
        {
            rectTransform.DOAnchorPos(pos1, moveTime);
            yield return new WaitForSeconds(moveTime - 0.1f);
            rectTransform.DOAnchorPos(pos2, moveTime);
            yield return new WaitForSeconds(moveTime - 0.1f);
        }
    }
}
