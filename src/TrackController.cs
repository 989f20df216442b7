using UnityEngine;

/// <summary>
/// The road the cars drive on. Sideways positions run from 0 to the road's max offset.
/// </summary>
public class TrackController : MonoBehaviour
{
    public static TrackController instance;

    [SerializeField] private float maxOffset;

    private void Awake()
    {
        instance = this;
    }

    public float GetMaxOffset()
    {
        return maxOffset;
    }
}
