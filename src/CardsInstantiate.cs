using System.Collections;
using UnityEngine;

/// <summary>
/// The card box prefab. It tells CardBoxController when the box has landed (appearAnimationEnd)
/// and when it has opened (isOpen), and shows one card stack at a time; canSpawnNext is false while
/// a card is being revealed.
/// </summary>
public class CardsInstantiate : MonoBehaviour
{
    public Animator boxAnimator;
    public GameObject cardPrefab;
    public Transform cardParent;
    public float appearTime = 1f;
    public float revealTime = 0.5f;

    [HideInInspector]
    public bool canSpawnNext;

    private GameObject lastCard;

    void Start()
    {
        StartCoroutine(Appear());
    }

    private IEnumerator Appear()
    {
        yield return new WaitForSeconds(appearTime);
        CardBoxController.appearAnimationEnd = true;
    }

    /// <summary>
    /// Shows a stack of count cards; the box counts as open once the first stack is out.
    /// </summary>
    public IEnumerator CardInstance(CardType type, int index, int count, bool isNew, bool firstCard)
    {
        canSpawnNext = false;
        lastCard = Instantiate(cardPrefab, cardParent);
        lastCard.GetComponent<CardViewer>().Init(type, index, count, isNew);
        yield return new WaitForSeconds(revealTime);
        canSpawnNext = true;
        if (firstCard)
        {
            CardBoxController.isOpen = true;
        }
    }

    public void SpawnNext(CardType type, int index, int count, bool isNew)
    {
        DestroyLast(true);
        StartCoroutine(CardInstance(type, index, count, isNew, false));
    }

    /// <summary>
    /// Removes the shown card; animate plays the box's "next" trigger as it goes.
    /// </summary>
    public void DestroyLast(bool animate)
    {
        if (animate)
        {
            boxAnimator.SetTrigger("next");
        }
        if (lastCard != null)
        {
            Destroy(lastCard);
        }
    }
}
