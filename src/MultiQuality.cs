/*
 * Holds a quality index in a static field, shared process-wide, starting at 0.
 */
using UnityEngine;

public class MultiQuality : MonoBehaviour
{
    [Range(0, 2)] public static int selectedQualityNo = 0;
}
