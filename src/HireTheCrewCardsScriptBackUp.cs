/*
 * Lays out 21 copies of a blank card in a fan at start and can swap one of them for a separate
 * face card. Start tilts three holder objects to an increasing angle before each Instantiate and
 * parents each card to one holder. Each card keeps this object's world rotation at creation. When
 * the holders are reset to zero at the end, each card is therefore left at a different tilt.
 * Update fires the animator's "tap" trigger on each left mouse press. ShowCardRot and HideCardRot
 * toggle between the face card and the blank card at index bottomCards. Both need Start to have
 * run first.
 */
using UnityEngine;

public class HireTheCrewCardsScriptBackUp : MonoBehaviour 
{
    public GameObject rotHolderTop;
    public GameObject rotHolderCenter;
    public GameObject rotHolderBottom;
    public GameObject cardHolder;
    public GameObject showCardHolder;

    public GameObject blankCard;
    public GameObject showCard;
    
    Animator anim;
    GameObject[] blankCards;
    GameObject showCardGameObject;

    int cardQuantity = 21;
    int bottomCards;

    public float cardAngle;

	// Use this for initialization
	void Start () 
    {
        // With 21 cards this is 17: indexes 0–16 go under rotHolderTop, 17 under cardHolder, and
        // 18–20 under rotHolderBottom.
        bottomCards = cardQuantity - 4;

        anim = this.gameObject.GetComponent<Animator>();

        float newRot = 0;

        blankCards = new GameObject[cardQuantity];
        // The angle starts at -bottomCards * cardAngle and grows by cardAngle per card, so it
        // reaches 0 at index 17; with cardAngle 2 it runs from -34 to 6.
        newRot = cardAngle * -bottomCards;        

        for (int i = 0; i < cardQuantity; i++)
        {
            if(i < bottomCards)
            {
                rotHolderTop.transform.localEulerAngles = new Vector3(newRot, 0, 0);
                // rotHolderCenter is turned in step with the others, but no card is parented to it
                // here.
                rotHolderCenter.transform.localEulerAngles = new Vector3(newRot, 0, 0);
                rotHolderBottom.transform.localEulerAngles = new Vector3(newRot, 0, 0);

                blankCards[i] = Instantiate(blankCard, this.transform.position, this.transform.rotation, rotHolderTop.transform);

                newRot += cardAngle;
            }
            else if(i == bottomCards)
            {
                rotHolderTop.transform.localEulerAngles = new Vector3(newRot, 0, 0);
                rotHolderCenter.transform.localEulerAngles = new Vector3(newRot, 0, 0);
                rotHolderBottom.transform.localEulerAngles = new Vector3(newRot, 0, 0);

                // The middle card sits under cardHolder, which is not turned, and is the one that
                // ShowCardRot and HideCardRot toggle.
                blankCards[i] = Instantiate(blankCard, this.transform.position, this.transform.rotation, cardHolder.transform);

                showCardGameObject = Instantiate(showCard, this.transform.position, this.transform.rotation, showCardHolder.transform);
                // The face card is turned 180° about y and starts hidden.
                showCardGameObject.transform.eulerAngles = new Vector3(0 ,180, 0);
                showCardGameObject.SetActive(false);

                newRot += cardAngle;
            }
            else
            {
                rotHolderTop.transform.localEulerAngles = new Vector3(newRot, 0, 0);
                rotHolderCenter.transform.localEulerAngles = new Vector3(newRot, 0, 0);
                rotHolderBottom.transform.localEulerAngles = new Vector3(newRot, 0, 0);

                blankCards[i] = Instantiate(blankCard, this.transform.position, this.transform.rotation, rotHolderBottom.transform);

                newRot += cardAngle;
            }
        }

        // Resetting the holders rotates every parented card along with them, turning the per-card
        // offsets into the visible fan.
        newRot = 0;
        rotHolderTop.transform.localEulerAngles = new Vector3(newRot, 0, 0);
        rotHolderCenter.transform.localEulerAngles = new Vector3(newRot, 0, 0);
        rotHolderBottom.transform.localEulerAngles = new Vector3(newRot, 0, 0);
    }	
	// Update is called once per frame
	void Update () 
    {
        if (Input.GetMouseButtonDown(0))
        {
            anim.SetTrigger("tap");
        }
    }

    public void ShowCardRot()
    {
        showCardGameObject.SetActive(true);
        blankCards[bottomCards].SetActive(false);
    }

    public void HideCardRot()
    {
        showCardGameObject.SetActive(false);
        blankCards[bottomCards].SetActive(true);
    }
}
