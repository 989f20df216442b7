/*
 * Each frame, every touch that begins inside btnSize, in the camera's viewport coordinates from 0
 * to 1, calls methodName on controller by name.
 */
using UnityEngine;

public class ButtonScript : MonoBehaviour {

    public MonoBehaviour controller;
    public string methodName;
    public Rect btnSize;
    public Camera cam;

    // Update is called once per frame
    void Update()
    {
        foreach (Touch touch in Input.touches)
            if (touch.phase == TouchPhase.Began && btnSize.Contains(cam.ScreenToViewportPoint(touch.position)))
                controller.Invoke(methodName, 0);
    }
}
