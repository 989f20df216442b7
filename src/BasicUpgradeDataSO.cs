/*
 * Editor-creatable asset that holds a serialized list of basic upgrade entries.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "BasicUpgradeDataSO", menuName = "ScriptableObject/BasicUpgradeDataSO", order = 1)]
public class BasicUpgradeDataSO : ScriptableObject
{
    [SerializeField]
    public List<BasicUpgradeData> basicUpgrades;
}
