/*
 * Base for moving objects. Move shifts the transform by a distance in world units along its own
 * forward axis. Derived classes share the direction, rotatePoint and raycast fields.
 */
using UnityEngine;

public class MoveObjectController : MonoBehaviour
{
    protected Vector3 direction;
    public Transform rotatePoint;

    // Rayhits
    public float rayCastLength = 25f;
    public string rayCastLayer = "TrackCollider";
    public string rayCastLayerRoad = "TrackColliderRoad";

    public void Move(float distance)
    {
        Vector3 movement = transform.forward * distance;
        transform.position += movement;
    }
}
