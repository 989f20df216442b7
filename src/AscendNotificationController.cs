/*
 * Shows an in-game notification whenever a new ascend can be bought. It checks once per second and
 * keeps the notification off while the ascend upgrades menu is open.
 */
using System.Collections;
using UnityEngine;

public class AscendNotificationController : IngameNotificationController
{
    /// <summary>
    /// Forces the notification off while the menu panel is showing the ascend upgrades page, so the
    /// badge does not appear on the page it points to. Otherwise it passes the requested state to
    /// the base class.
    /// </summary>
    protected override void SetNotification(bool set)
    {
        if (MenuPanel.instance.isShow && MenuPanel.instance.menuPanelEnum == MenuPanelEnum.AscendUpgrades)
        {
            set = false;
        }

        base.SetNotification(set);
    }

    protected override bool Condition()
    {
        return AscendManager.CanBuyNewAscend();
    }

    protected override IEnumerator CheckCondition()
    {
        // Runs for the whole life of the coroutine. Every pass goes through SetNotification, so
        // the open-menu rule above is applied each second.
        while (true)
        {
            if (Condition())
            {
                SetNotification(true);
            }
            else
            {
                SetNotification(false);
            }

            yield return new WaitForSeconds(1);
        }
    }
}
