/*
 * Shows a car model in the garage scene and turns the garage camera around it. Update spins the
 * camera at rotationSpeed degrees per second unless a touch is held; TouchDown, TouchDrag and
 * TouchUp hand rotation to the pointer's horizontal movement. SetCar swaps in a fresh model under
 * carHolder on the garage layer, and Close hides the camera and destroys that model.
 */
using UnityEngine;

public class Garage : MonoBehaviour
{
    /// <summary>
    /// Last pointer position, set on TouchDown and after each drag step.
    /// </summary>
    Vector3 pointerPosition;
    bool blockRotation;
    GameObject carModel;

    public GameObject garageCamera;
    public float rotationSpeed;
    public float swipeSensitivity;

    public Animation carBuyAnimation;
    public GameObject carHolder;

    public AudioSource unlockSound;
    
    public const int GARAGE_LAYER = 14;

    // Update is called once per frame
    void Update()
    {
        if (!blockRotation)
        {
            Vector3 newEuler = garageCamera.transform.localRotation.eulerAngles;
            // Scaled by frame time, so a rotationSpeed of 10 turns the camera 10 degrees each
            // second at any frame rate.
            newEuler.y += rotationSpeed * Time.deltaTime;
            Quaternion quaternion = garageCamera.transform.localRotation;
            quaternion.eulerAngles = newEuler;
            garageCamera.transform.localRotation = quaternion;
        }
        
    }

    public void Show()
    {
        garageCamera.SetActive(true);
    }

    public void Close()
    {
        garageCamera.SetActive(false);
        if (carModel)
        {
            Destroy(carModel);
        }
    }

    public void SetCar(string prefabName)
    {
        // Only one model is kept; the previous one is destroyed first.
        if (carModel)
        {
            Destroy(carModel);
        }

        GameObject newCarModel = Instantiate(GamePrefabHolder.instance.GetCar(prefabName, true));

        carModel = newCarModel;
        carModel.transform.parent = carHolder.transform;

        carModel.transform.localPosition = new Vector3(0, -0.088f, 0);
        carModel.transform.localRotation = Quaternion.Euler(0, 0, 0);
        carModel.transform.localScale = Vector3.one;

        // The layer is set on the whole hierarchy, not just the root.
        LayerHelper.SetLayerRecursively(newCarModel, GARAGE_LAYER);
    }

    public void TouchDown()
    {
        // A held touch stops the auto-spin in Update and records the start point for TouchDrag.
        blockRotation = true;
        pointerPosition = Input.mousePosition;
    }

    public void TouchUp()
    {
        blockRotation = false;
    }

    public void TouchDrag()
    {
        Vector3 currnets = Input.mousePosition;

        // Only horizontal movement counts: a 20 pixel drag right with swipeSensitivity 0.5 adds 10
        // degrees of yaw.
        float newX = currnets.x - pointerPosition.x;

        Vector3 newEuler = garageCamera.transform.localRotation.eulerAngles;
        newEuler.y += newX * swipeSensitivity;
        Quaternion quaternion = garageCamera.transform.localRotation;
        quaternion.eulerAngles = newEuler;
        garageCamera.transform.localRotation = quaternion;

        // Storing the current point makes each drag step relative to the previous one, not to the
        // touch start.
        pointerPosition = currnets;
    }
}
