/*
 * Copies the formatted premium balance into a Text label every frame.
 */
using UnityEngine;
using UnityEngine.UI;

namespace MIVEFEN
{
    public class PremiumValue : MonoBehaviour
    {
        public Text amount;

        private void Update()
        {
            amount.text = PlayerAmountController.Instance.PremiumAmount.GetAmount();
        }
    }
}
