/*
 * Holds the UI references for one milestone row, which the upgrade info popup fills in.
 */
using MIVEFEN.Localization;
using UnityEngine;
using UnityEngine.UI;

public class UpgradeInfo : MonoBehaviour {
    public Text level;
    public LocalizedLabel nameText;
    public Text description;
    public Image buyIcon;
}
