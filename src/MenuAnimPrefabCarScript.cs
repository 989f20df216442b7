/*
 * Builds a menu preview of a car from a prefab and spins its wheels. Start disables the body
 * collider on the prefab and then instantiates it under carBody, so the copy gets the disabled
 * collider too. It moves the copy's road flares and shadow under carHolder, re-homes each of the
 * three wheels inside a holder at the wheel's location, and puts the whole object on layer 13.
 * Update adds speed × deltaTime to one shared angle each frame and writes it as the x rotation of
 * all three wheel holders.
 */
using UnityEngine;


public class MenuAnimPrefabCarScript : MonoBehaviour
{

    public GameObject carPrefab;
    GameObject carP;
    GameObject wRight, wLeft, wRear;

    public GameObject CarPreviewModel;
    GameObject carShadow;
    GameObject roadFlares;
    GameObject performanceInfo;

    public float speed = 400;

    float rotAdd;


    public Transform carHolder;
    public Transform carBody;
    public Transform wheelRearHolder;
    public Transform wheelLeftHolder;
    public Transform wheelRightHolder;

    public GameObject textMesh;
    Collider collid;
    private int showLayer = 13;

    void Start()
    {
        CarPreviewModel.SetActive(false);
        // This changes the collider on the prefab asset itself, before the copy is made.
        collid = carPrefab.transform.Find("body_group/car_body").gameObject.GetComponentInChildren<Collider>();
        collid.enabled = false;
        carP = Instantiate(carPrefab, this.transform.position, this.transform.rotation, carBody);
        if (carP != null)
        {
            Car car = carP.GetComponent<Car>();
            if (car != null)
            {
                car.DeactivateCurved();
            }
        }
        carP.transform.localPosition = new Vector3(0, 0, 0);

        roadFlares = carP.transform.Find("flare/road").gameObject;
        // Reparenting keeps the world position, so the flares stay where they were but no longer
        // follow carBody.
        roadFlares.transform.SetParent(carHolder);

        carShadow = carP.transform.Find("shadow").gameObject;
        carShadow.transform.SetParent(carHolder);

        wRight = carP.transform.Find("wheels/wheel_right").gameObject;
        // Zeroing the holder's local position under the wheel snaps it to the wheel's origin.
        // Moving it back under carHolder keeps that world spot. The wheel then goes inside the
        // holder at local zero, so turning the holder spins the wheel about its own center.
        wheelRightHolder.localPosition = new Vector3(0, 0, 0);
        wheelRightHolder.SetParent(wRight.transform);
        wheelRightHolder.localPosition = new Vector3(0, 0, 0);
        wheelRightHolder.SetParent(carHolder);
        wRight.transform.SetParent(wheelRightHolder);
        wRight.transform.localPosition = new Vector3(0, 0, 0);
        wRight.layer = showLayer;

        wLeft = carP.transform.Find("wheels/wheel_left").gameObject;
        // Same holder alignment as for the right wheel.
        wheelLeftHolder.localPosition = new Vector3(0, 0, 0);
        wheelLeftHolder.SetParent(wLeft.transform);
        wheelLeftHolder.localPosition = new Vector3(0, 0, 0);
        wheelLeftHolder.SetParent(carHolder);
        wLeft.transform.SetParent(wheelLeftHolder);
        wLeft.transform.localPosition = new Vector3(0, 0, 0);
        wLeft.layer = showLayer;

        wRear = carP.transform.Find("wheels/wheel_back").gameObject;
        // Same holder alignment as for the right wheel.
        wheelRearHolder.localPosition = new Vector3(0, 0, 0);
        wheelRearHolder.SetParent(wRear.transform);
        wheelRearHolder.localPosition = new Vector3(0, 0, 0);
        wheelRearHolder.SetParent(carHolder);
        wRear.transform.SetParent(wheelRearHolder);
        wRear.transform.localPosition = new Vector3(0, 0, 0);
        wRear.layer = showLayer;

        LayerChanger(showLayer);
    }

    void Update()
    {
        // The angle is never wrapped; at the default speed of 400 it grows by 400 degrees each
        // second.
        rotAdd = rotAdd + Time.deltaTime * speed;

        wheelLeftHolder.transform.localEulerAngles = new Vector3(rotAdd, 0, 0);
        wheelRightHolder.transform.localEulerAngles = new Vector3(rotAdd, 0, 0);
        wheelRearHolder.transform.localEulerAngles = new Vector3(rotAdd, 0, 0);
    }

    void LayerChanger(int showLayerInt)
    {
        LayerHelper.SetLayerRecursively(gameObject, showLayerInt);
    }
}
