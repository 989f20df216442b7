/*
 * Keeps a pending-notification flag per car and shows it on two images: the icon reflects one
 * chosen car, and the button reflects whether any car has a flag. Nothing works until Init has
 * run. Refresh also waits for the card tutorial to finish, so flags set before that only appear on
 * a later Refresh.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CarNotificationController : MonoBehaviour
{
    private bool init;
    /// <summary>
    /// One flag per car, at index car id minus one. The size is taken from the car count once, when
    /// Init runs.
    /// </summary>
    private List<bool> carHaveNotification;

    public Image buttonNotification;
    public Image iconNotification;


    public void Init()
    {
        // A second call to Init does nothing, so flags that are already set are kept.
        if (!init)
        {
            carHaveNotification = new List<bool>();
            for (int i = 0; i < CarContainer.Instance.GetCarsCount(); ++i)
            {
                carHaveNotification.Add(false);
            }
            init = true;
        }
    }


    public void SetNotification(int carId)
    {
        if (init)
        {
            // Car ids start at 1, so car 1 maps to index 0. An id outside 1..count throws
            // ArgumentOutOfRangeException.
            carHaveNotification[carId - 1] = true;
        }
    }

    public void RemoveNotification(int carId)
    {
        if (init)
        {
            carHaveNotification[carId - 1] = false;
        }
    }

    public void Refresh(int carId)
    {
        
        if (init && TutorialController.GetCardTutorialFinish())
        {
            SetIconNotification(carId);
            SetButtonNotification();
        }
    }

    void SetIconNotification(int carId)
    {
        if (carHaveNotification[carId - 1])
        {
            iconNotification.gameObject.SetActive(true);
        }
        else
        {
            iconNotification.gameObject.SetActive(false);
        }
    }


    void SetButtonNotification()
    {
        bool buttonNotify = false;
        // The loop stops at the first set flag. An empty list leaves the button hidden.
        for(int i = 0; i < carHaveNotification.Count; ++i)
        {
            if (carHaveNotification[i] == true)
            {
                buttonNotify = true;
                break;
            }
        }

        if (buttonNotify)
        {
            buttonNotification.gameObject.SetActive(true);
        }
        else
        {
            buttonNotification.gameObject.SetActive(false);
        }
    }
}
