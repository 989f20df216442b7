/*
 * Singleton spawner. It copies a pattern transform's pose, then steps forward in accuracy-sized
 * increments until it is at least the requested distance from where it last stopped.
 */
using UnityEngine;

public class CarSpawner : MoveObjectController
{
    public static CarSpawner instance;

    public float accuracy = 1;
    private Vector3 oldPosition = Vector3.zero;

    private void Awake()
    {
        instance = this;
    }

    public void ResetPos(Transform pattern)
    {
        transform.position = pattern.position;
        transform.rotation = pattern.rotation;

        // Stores the facing from the copied rotation into the inherited direction field.
        direction = GetComponent<Transform>().rotation * Vector3.forward;
        oldPosition = gameObject.transform.position;
    }

    public void MoveSpawner(float distance)
    {
        // A step of zero would never cover the distance, so it falls back to 1.
        if (accuracy == 0)
            accuracy = 1;

        int i = 0;

        Vector3 newDistance = oldPosition - transform.position;

        // The loop can overshoot by up to one step: a distance of 2.5 with accuracy 1 takes 3
        // steps. It stops after 501 steps in any case.
        while (newDistance.magnitude < distance)
        {
            Move(accuracy);
            newDistance = oldPosition - transform.position;

            i++;

            if (i > 500)
                break;
        }

        // The next call measures its distance from this point.
        oldPosition = transform.position;
    }

    public OpponentController SpawnCar(Opponent opponent)
    {
        return null;
    }
}
