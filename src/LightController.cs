/*
 * Turns a sun transform to a stored Euler rotation chosen by the current car and by whether the
 * camera's active frame is 0 (back list) or any other (front list).
 */
using System.Collections.Generic;
using MIVEFEN;
using UnityEngine;

public class LightController : MonoBehaviour
{
    public Transform sun;
	public List<Vector3> rotationsBack;
	public List<Vector3> rotationsFront;

    public void Init(Transform sun) {
        this.sun = sun;
        setLightRotation();
    }

    public void setLightRotation() {
		int frameNumber = CameraManager.instance.GetActiveFrame();
		int maximum = CarManager.Instance.GetCurrentCarID() - 1;
		// The list index is the car ID minus one, so car 3 reads entry 2. A list too short for
		// that index, or no sun, leaves the current rotation untouched.
		if (rotationsBack.Count <= maximum || rotationsFront.Count <= maximum || sun == null) return;
		if (frameNumber == 0) {
			sun.localRotation = Quaternion.Euler(rotationsBack[maximum]);
		} else {
			sun.localRotation = Quaternion.Euler(rotationsFront[maximum]);
		}
    }
}
