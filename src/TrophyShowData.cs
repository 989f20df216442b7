/*
 * Four float timings: session time, minimum, maximum and duration.
 */
using UnityEngine;

public struct TrophyShowData
{
    public float sessionTime;
    public float minTime;
    public float maxTime;
    public float duration;
}
