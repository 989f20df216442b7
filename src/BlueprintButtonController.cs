/*
 * Sets up the blueprint purchase button for one car from its collected and required blueprint
 * counts. A locked car that is still short of blueprints gets a progress bar, a count and a
 * premium price for the missing ones. A locked car with enough blueprints gets an unlock button,
 * and an unlocked car hides the button.
 */
using MIVEFEN.Localization;
using UnityEngine;
using UnityEngine.UI;

public class BlueprintButtonController : MonoBehaviour
{
    public LocalizedLabel blueprintsText;
    public TextManager cost;
    public Image buyBlueprintButton;
    public Image waitingForPressAnim;
    public RectTransform progressBar;
    public float maxSize;
    public Image carIcon;

    public void SetBlueprintsButton(int currentCarNumber)
    {
        // Both conditions must hold for the buy-blueprints state. A locked car whose count has
        // reached the requirement falls through to the unlock state below.
        if (CarManager.Instance.GetBlueprints(currentCarNumber) < CarContainer.Instance.GetBlueprint(currentCarNumber) &&
            !CarManager.Instance.IsCarUnlock(currentCarNumber))
        {
            int blueprintCount = CarManager.Instance.GetBlueprints(currentCarNumber);
            int maxBlueprintCount = CarContainer.Instance.GetBlueprint(currentCarNumber);

            // The cast to float avoids integer division. For example, 3 of 10 blueprints gives
            // 0.3, so the bar is 30% of maxSize wide, measured from the left edge.
            float progress = (float) blueprintCount/maxBlueprintCount;
            progressBar.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Left, 0, progress*maxSize);

            blueprintsText.localizationParams[0] = string.Format("{0}/{1}",
                CarManager.Instance.GetBlueprints(currentCarNumber), CarContainer.Instance.GetBlueprint(currentCarNumber));
            blueprintsText.Refresh();

            int missingBp = CarContainer.Instance.GetBlueprint(currentCarNumber) -
                            CarManager.Instance.GetBlueprints(currentCarNumber);
            // The price scales with the blueprints still missing: 7 missing at a cost of 50 each
            // makes 350.
            BigNumber missingCost = CarContainer.Instance.GetCost(currentCarNumber)*missingBp;
            // The comparison is strict, so a balance exactly equal to the price takes the
            // gray-icon branch.
            if (missingCost < PlayerAmountController.Instance.PremiumAmount)
            {
                // The format leaves a literal {0} before the amount, and SetText receives it
                // together with the icon index to show.
                cost.SetText(string.Format("{0}{1}", "{0}", missingCost.GetAmount()), IconIndex.Premium);
                buyBlueprintButton.sprite = SpriteHolder.instance.greenButtonSprite;
                buyBlueprintButton.GetComponent<Button>().interactable = true;
                waitingForPressAnim.gameObject.SetActive(true);
                waitingForPressAnim.sprite = SpriteHolder.instance.orangeButtonSprite;
            }
            else
            {
                cost.SetText(string.Format("{0}{1}", "{0}", missingCost.GetAmount()), IconIndex.GrayPremium);
                buyBlueprintButton.sprite = SpriteHolder.instance.greenButtonSprite;
                waitingForPressAnim.gameObject.SetActive(true);
                waitingForPressAnim.sprite = SpriteHolder.instance.orangeButtonSprite;
            }

            gameObject.SetActive(true);
            return;
        }
        
        if(!CarManager.Instance.IsCarUnlock(currentCarNumber))
        {
            // Here the count is at or above the requirement, so the label shows the requirement
            // over itself, such as 10/10.
            blueprintsText.localizationParams[0] = string.Format("{0}/{1}",
                CarContainer.Instance.GetBlueprint(currentCarNumber),CarContainer.Instance.GetBlueprint(currentCarNumber));
            blueprintsText.Refresh();
            
            cost.SetText(LocalizationManager.GetText("garage_unlock_button_text"));
            buyBlueprintButton.sprite = SpriteHolder.instance.orangeButtonSprite;
            buyBlueprintButton.GetComponent<Button>().interactable = true;
            waitingForPressAnim.gameObject.SetActive(true);
            waitingForPressAnim.sprite = SpriteHolder.instance.orangeButtonSprite;
            gameObject.SetActive(true);
            return;
        }
        
        // Reached only for an unlocked car.
        gameObject.SetActive(false);
    }
}
