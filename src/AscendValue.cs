/*
 * Copies the player's ascend amount into the text label every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class AscendValue : MonoBehaviour
{

    public Text amount;

    void Start()
    {

    }

    void Update()
    {
        amount.text = PlayerAmountController.Instance.AscendAmount.GetAmount();
    }
}
