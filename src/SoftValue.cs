/*
 * Copies the player's soft currency amount into a text label every frame.
 */
using UnityEngine;
using UnityEngine.UI;


public class SoftValue : MonoBehaviour {
	public Text amount;
	
	void Update () {
		amount.text = PlayerAmountController.Instance.SoftAmount.GetAmount();
	}
	
}
