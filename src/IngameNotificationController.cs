using System.Collections;
using UnityEngine;

/// <summary>
/// Badge shown in game while Condition holds. StartNotifications starts the CheckCondition loop;
/// ForceSetNotification applies the condition at once.
/// </summary>
public abstract class IngameNotificationController : MonoBehaviour
{
    public GameObject notification;

    public void StartNotifications()
    {
        StartCoroutine(CheckCondition());
    }

    public void ForceSetNotification()
    {
        SetNotification(Condition());
    }

    protected virtual void SetNotification(bool set)
    {
        notification.SetActive(set);
    }

    protected abstract bool Condition();

    /// <summary>
    /// Checks once a second for as long as the coroutine runs.
    /// </summary>
    protected virtual IEnumerator CheckCondition()
    {
        while (true)
        {
            SetNotification(Condition());
            yield return new WaitForSeconds(1);
        }
    }
}
