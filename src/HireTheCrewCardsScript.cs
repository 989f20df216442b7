using System.Collections;
using UnityEngine;

/// <summary>
/// Hire-a-crew-member animation. The dealt deck and its face-up show card come from
/// HireTheCrewCardsScriptBackUp; StartAnim turns the show card for the member just hired (its
/// NewCrewMemberWindow) and keeps the back queue frozen until the animation ends.
/// </summary>
public class HireTheCrewCardsScript : HireTheCrewCardsScriptBackUp
{
    public float dealTime = 1f;
    public float showTime = 2f;

    public void StartAnim(int id)
    {
        GUIController.instance.crewHiring = true;
        MenuPanel.instance.unlockCrewFade.SetActive(true);
        gameObject.SetActive(true);
        StartCoroutine(Hire(id));
    }

    private IEnumerator Hire(int id)
    {
        yield return new WaitForSeconds(dealTime);
        showCardHolder.GetComponentInChildren<NewCrewMemberWindow>(true).Init(id);
        ShowCardRot();
        yield return new WaitForSeconds(showTime);
        HideCardRot();
        MenuPanel.instance.unlockCrewFade.SetActive(false);
        GUIController.instance.crewHiring = false;
        gameObject.SetActive(false);
    }
}
