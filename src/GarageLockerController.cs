/*
 * Shows or hides the padlock visuals over the garage car, depending on whether the given car is
 * unlocked. For a locked car it first resets the holder's position and rotation, both padlocks'
 * scale and both lock sprites' colors, so changes to those values are undone before the padlock is
 * shown again.
 */
using UnityEngine;

public class GarageLockerController : MonoBehaviour
{
    public GameObject locker;
    public GameObject locker1;
    public GameObject lockerHolder;
    public GameObject lockerBar;

    public SpriteRenderer lockerDown;
    public SpriteRenderer lockerUp;

    public void Refresh(int currentCarNumber)
    {
        if (!CarManager.Instance.IsCarUnlock(currentCarNumber))
        {
            lockerHolder.transform.localPosition = new Vector3(-1215, 2171, 9);
            lockerHolder.transform.localRotation = new Quaternion(0, 0, 0, 0);
            locker.transform.localScale = new Vector3(0.014f, 0.014f, 1);
            locker1.transform.localScale = new Vector3(0.014f, 0.014f, 1);
            locker.SetActive(true);
            locker1.SetActive(true);
            lockerDown.color = new Color(255,255,255,1);
            lockerUp.color = new Color(255,255,255,1);
            lockerBar.SetActive(true);
        }
        else
        {
            locker.SetActive(false);
            locker1.SetActive(false);
            lockerBar.SetActive(false);
        }
    }
}
