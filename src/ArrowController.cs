/*
 * Turns a gauge needle from the nitro amount. Below 100, the z angle is interpolated between the
 * start and end markers, so 50 gives the midpoint; at 100 or more, the needle eases 60% of the
 * remaining way toward the nitro marker on each call.
 */
using UnityEngine;

public class ArrowController : MonoBehaviour {

    public Transform arrowRoot;
    public Transform startRotation;
    public Transform endRotation;
    public Transform nitroRotation;

    public void UpdateArrow(float nitroAmount) {
        if (nitroAmount < 100f) {
            float lerpAngle = Mathf.LerpAngle(startRotation.rotation.eulerAngles.z, endRotation.rotation.eulerAngles.z, nitroAmount / 100f);
            arrowRoot.transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, lerpAngle));
        } else {
            arrowRoot.transform.rotation = Quaternion.Lerp(arrowRoot.transform.rotation, nitroRotation.rotation, 0.6f);
        }
    }


}
