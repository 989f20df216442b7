/*
 * Shows one perk in the shop list and drives its single button. Init stores the perk type and
 * data, then fills the name, description, button state and icon. RefreshButton switches between a
 * use mode, which shows the remaining count, and a buy mode, which shows the premium price.
 * ButtonAction uses an owned perk, asks for confirmation before buying when the balance covers the
 * cost, or opens the diamond popup for the shortfall.
 */
using UnityEngine;
using UnityEngine.UI;
using MIVEFEN.Localization;

namespace MIVEFEN
{
    public class PerkViewController : MonoBehaviour
    {
        private PerkType perkType;
        private PerkData perkName;

        public TextManager price;
        public TextManager description;
        public LocalizedLabel nameText;
        public LocalizedLabel buttonName;
        public Image icon;

        public void Init(PerkType type, PerkData data)
        {
            perkType = type;
            perkName = data;
            SetName();
            SetDescription();
            RefreshButton();
            SetIcon();
        }

        public void SetIcon()
        {
            // Perk types not listed here leave the icon sprite unchanged.
            switch(perkType) {
                case PerkType.Soft:
                    icon.sprite = SpriteHolder.instance.perkCash;
                break;
                case PerkType.CriticalNitro:
                    icon.sprite = SpriteHolder.instance.GetSkillIcon(SkillID.Skill_3);
                break;
                case PerkType.RandomBlueprint:
                    icon.sprite = SpriteHolder.instance.blueprintSprite;
                break;
                case PerkType.CarChange:
                    icon.sprite = SpriteHolder.instance.perkKey;
                break;
            }
        }

        public void ButtonAction()
        {
            if (PerkManager.Instance.GetCount(perkType) > 0) {
                UsePerk();
            }
            else if (PlayerAmountController.Instance.PremiumAmount.GetAmountFloat() >= PerkContainer.Instance.GetCost(perkType))
            {
                // BuyPerk checks the balance again, so a change between showing and confirming the
                // popup cannot spend premium the player lacks.
                GameController.Instance.yesNoPopup.yesButtonAction += BuyPerk;
                GameController.Instance.yesNoPopup.Show();
            }
            else
            {
                // The popup receives the shortfall: a cost of 50 with 30 premium on hand passes
                // 20.
                float value = PerkContainer.Instance.GetCost(perkType) - PlayerAmountController.Instance.PremiumAmount.GetAmountFloat();
                GUIController.instance.buyDiamondsPopup.Show(value);
            }
            // Runs at once, before any confirmation, so after a confirmed purchase BuyPerk
            // refreshes the button again itself.
            RefreshButton();
        }

        public void RefreshButton() {
            int amount = PerkManager.Instance.GetCount(perkType);
            if (amount > 0)
            {
                buttonName.localizationId = "perk_button_use";
                buttonName.Refresh();

                // The localized text is a format string whose {0} receives the remaining count.
                string label = LocalizationManager.GetText("perk_button_left");
                price.SetText(string.Format(label, amount.ToString()));

                buttonName.GetComponentInParent<Image>().sprite = SpriteHolder.instance.orangeButtonSprite;
            }
            else
            {
                buttonName.localizationId = "perk_button_buy";
                buttonName.Refresh();
                SetPrice();

                buttonName.GetComponentInParent<Image>().sprite = SpriteHolder.instance.greenButtonSprite;
            }
        }

        private void UsePerk()
        {
            // A CarChange perk is not consumed here; using it closes the menu and opens the garage
            // instead.
            if (perkType == PerkType.CarChange) {
                MenuPanel.instance.Close();
                GUIController.instance.garage.Show(false);
            }
            else {
                PerkManager.Instance.Use(perkType);
            }
        }

        private void BuyPerk() {
            // The cost goes through double to BigNumber so it can be compared with and subtracted
            // from the premium balance.
            BigNumber cost = (BigNumber)(double)PerkContainer.Instance.GetCost(perkType);
            if (PlayerAmountController.Instance.PremiumAmount >= cost)
            {
                PlayerAmountController.Instance.PremiumAmount -= cost;
                PerkManager.Instance.Add(perkType, 1);
                RefreshButton();
            }
        }

        private void SetPrice()
        {
            // The first {0} stays in the text literally, so a cost of 40 becomes "{0}40", which is
            // passed to TextManager with IconIndex.Premium and -5.
            string label = string.Format("{0}{1}", "{0}", PerkContainer.Instance.GetCost(perkType).ToString());
            price.SetText(label, IconIndex.Premium, -5);
        }

        private void SetName()
        {
            string name = perkName.description + "_name";
            nameText.localizationId = name;
            nameText.Refresh();
        }

        public void SetDescription() {
            string label = perkName.description + "_description";
            string localizedLabel = LocalizationManager.GetText(label);
            if (perkType == PerkType.Soft)
            {
                // For Soft, the localized text gets the reward amount as {0} and a literal "  {0}"
                // as {1}, leaving a placeholder that is passed with IconIndex.Cash.
                description.SetText(string.Format(localizedLabel, PerkRewards.GetSoftRewardAmount().GetAmount(), "  {0}"), IconIndex.Cash);
            }
            else
            {
                description.SetText(localizedLabel);
            }
            if (perkType == PerkType.CarChange) description.text.fontSize = 28;
        }
    }
}
