/*
 * Lays out gear divider marks and gear number labels around a dial. Each is rotated to an angle
 * between startPoint and endPoint in proportion to the gear's required percent. Two serializable
 * structs bundle each mark's transform with HideAnim effects that show or hide it together.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class NitroDevidersSeter : MonoBehaviour
{
    public Transform startPoint;
    public Transform endPoint;

    public Transform nitroPoint;

    public RectTransform postSetupHolder;

    public RectTransform[] basicElements;
    public GearNumberAnimData[] gearNumbers;
    public DividerAnimData[] gearDividers;


    /// <summary>
    /// The last gearNumbers entry serves as the nitro label.
    /// </summary>
    public GearNumberAnimData GetNitroNumber()
    {
        return gearNumbers[gearNumbers.Length - 1];
    }

    /// <summary>
    /// Covers indices 1 to Count-2 only, so the first and last gears get no divider or number here;
    /// both arrays need at least Count-1 entries. The divider angle is LerpAngle(start z, end z,
    /// percent / 100): start 0, end 120 and 25 percent give 30 degrees.
    /// </summary>
    public void SetDeviers(List<CarGear> gears)
    {
        for (int i = 1; i < gears.Count - 1; i++)
        {
            float rotZ = Mathf.LerpAngle(startPoint.rotation.eulerAngles.z, endPoint.rotation.eulerAngles.z, gears[i].percentRequire / 100);
            gearDividers[i].tr.rotation = Quaternion.Euler(new Vector3(0, 0, rotZ));
            SetNumber(i, gears[i - 1].percentRequire, gears[i].percentRequire, rotZ);
        }
    }

    /// <summary>
    /// The number sits three quarters of the percent gap past its divider, with the gap added
    /// directly as degrees. Gears at 20 and 40 percent with the divider at 30 give middle 20 and
    /// rotZ = 30 + 20 - 5 = 45.
    /// </summary>
    private void SetNumber(int index, float downValue, float upValue, float pointer)
    {
        float middle = (upValue - downValue);
        float rotZ = (pointer + middle - (middle * 0.25f));
        gearNumbers[index].tr.rotation = Quaternion.Euler(new Vector3(0, 0, rotZ));
    }

    /// <summary>
    /// Sets the world rotation of each direct child, not deeper descendants, to zero.
    /// </summary>
    private void SetZeroRotationInChildren(Transform parent)
    {
        for (int i = 0; i < parent.childCount; i++)
        {
            var child = parent.GetChild(i);
            child.rotation = Quaternion.Euler(Vector3.zero);
        }
    }

}

/// <summary>
/// Serializable so the arrays can be filled in the inspector; Show and Hide forward to every
/// HideAnim in hideAim.
/// </summary>
[Serializable]
public struct GearNumberAnimData
{
    public Transform tr;
    public Animation animation;
    public HideAnim[] hideAim;

    public void Show()
    {
        for (int i = 0, l = hideAim.Length; i < l; i++)
        {
            hideAim[i].Show();
        }
    }

    public void Hide()
    {
        for (int i = 0, l = hideAim.Length; i < l; i++)
        {
            hideAim[i].Hide();
        }
    }
}

/// <summary>
/// Same layout as GearNumberAnimData, used for the divider marks.
/// </summary>
[Serializable]
public struct DividerAnimData
{
    public Transform tr;
    public Animation animation;
    public HideAnim[] hideAim;

    public void Show()
    {
        for (int i = 0, l = hideAim.Length; i < l; i++)
        {
            hideAim[i].Show();
        }
    }

    public void Hide()
    {
        for (int i = 0, l = hideAim.Length; i < l; i++)
        {
            hideAim[i].Hide();
        }
    }
}
