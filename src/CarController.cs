/*
 * Base movement for cars. It measures the car's z-distance to the player car at most once per
 * rendered frame, unless the car has moved. It moves the car along its forward axis using smoothed
 * delta time. It also turns a time value, sampled from animation curves, into yaw on carParent and
 * z-axis tilt on the body mesh. The field tr must be assigned before MoveForward, GetDistanceTo or
 * CalculateRotation runs; PlayerCarController does this in Awake. MoveCarByDeltaTime marks the
 * cached distance as stale, so the next DistanceToPlayer read recomputes it.
 */
using System;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class CarController : MoveObjectController
{
    /// <summary>
    /// Clamps rotPower to the range -4 to 4 wherever it scales yaw or body tilt.
    /// </summary>
    const float maxRotPower = 4;

    protected bool turn = false;
    protected bool turnBlock = false;

    public AnimationCurve slowPitchCurve;
    public AnimationCurve rotationCurve;
    public AnimationCurve moveCurve;

    public float pitchAngle;
    public float rotationPower = 10;

    public float roadOffset;
    public GameObject carParent;

    protected Vector3 desiredPosition;
    [NonSerialized]
    public Transform body;// Body mesh for pitch animation

    public Transform carBody;
    public float speed;

    protected Transform tr;
    protected Vector3 turnValues;
    protected float rotPower = 0.0f;
    protected bool logicEnabled = false;

    public PerformanceInfoUIScript gearscoreText;
    protected Transform playerControllerTR = null;

    private bool moved = false;
    private int updateFrame = 0;
    private float _distanceToPlayer;

    protected bool canStopCoroutine = true;

    /// <summary>
    /// True when the cached distance was computed on an earlier rendered frame, or the car has
    /// moved since. Two reads in one frame with no move share a single computation.
    /// </summary>
    private bool isDirty
    {
        get
        {
            return updateFrame != Time.renderedFrameCount || moved;
        }
    }

    public float DistanceToPlayer
    {
        get
        {
            if (isDirty)
            {
                // The player transform is fetched lazily, on the first read that needs
                // recomputing. PlayerCarController.instance must exist by then.
                if (playerControllerTR == null)
                {
                    playerControllerTR = PlayerCarController.instance.transform;
                }


                // Only the z axis counts, as an absolute value, so a car 10 units ahead and one 10
                // units behind both give 10.
                _distanceToPlayer = Mathf.Abs(transform.position.z - playerControllerTR.position.z);

                updateFrame = Time.renderedFrameCount;
                moved = false;
            }

            return _distanceToPlayer;
        }
    }

    protected Vector3 MoveForward(float distance)
    {
        return tr.localPosition + tr.forward * distance;
    }

    protected float GetDistanceTo(Vector3 targetPos)
    {
        return targetPos.z - tr.position.z;
    }

    public float GetRotationAmount(float time)
    {
        return rotationCurve.Evaluate(time);
    }

    protected void CalculateRotation(float time)
    {
        float rotationAmmount = GetRotationAmount(time);

        // The forward part is the global car speed and the sideways part is curve value ×
        // rotationPower × clamped rotPower. For example, speed 20, curve 0.5, power 10 and
        // rotPower 6 (clamped to 4) give (20, 0, 20), which normalizes to a 45° yaw.
        Vector3 direction = Vector3.forward * GameController.Instance.carsSpeed + Vector3.right * rotationAmmount * rotationPower * Mathf.Clamp(rotPower, -maxRotPower, maxRotPower);
        direction.Normalize();

        // Normalizing a zero vector leaves zero, and LookRotation needs a non-zero direction, so
        // the current forward is used instead.
        if (direction == Vector3.zero)
            direction = tr.forward;

        if (carParent != null)
            carParent.transform.localRotation = Quaternion.LookRotation(direction);

        float pitchAmmount = slowPitchCurve.Evaluate(time);

        if (body != null)
        {
            Quaternion localRot = body.localRotation;
            float pitch = pitchAmmount * pitchAngle * Mathf.Clamp(rotPower, -maxRotPower, maxRotPower);
            // Only the z Euler angle is written; any x or y angle on the body is reset to 0.
            localRot.eulerAngles = new Vector3(0, 0, pitch);
            body.localRotation = localRot;
        }
    }

    public Vector3 GetRoadPosition()
    {
        return carParent.transform.localPosition;
    }

    protected void MoveCarByDeltaTime()
    {
        Move(speed * MIVEFEN.TimeSmoother.instance.SmoothDeltaTime());
        // Setting moved forces DistanceToPlayer to recompute even within the same frame.
        moved = true;
    }

    /// <summary>
    /// Shrinks margin so that roadOffset + margin stays between 0 and the track's max offset.
    /// Example: roadOffset 3 and margin -5 give limit -2, so margin becomes -3. With max 8,
    /// roadOffset 6 and margin 4, limit 10 exceeds max by 2, so margin becomes 2.
    /// </summary>
    private float ClampMargin(float margin)
    {
        float limit = roadOffset + margin;

        if (limit < 0)
        {
            margin -= limit;
        }
        else if (limit > TrackController.instance.GetMaxOffset())
        {
            limit -= TrackController.instance.GetMaxOffset();
            margin -= limit;
        }

        return margin;
    }
}
