using UnityEngine;

/// <summary>
/// An opponent's driver/car model, pooled by OpponentModelPool. Init caches its Animator and start
/// pose, Cleanup restores the pose when the pool takes it back.
/// </summary>
public class OpponentModel : MonoBehaviour
{
    public OpponentModelVariant variant;
    public float defeatAnimDuration = 1f;

    private Animator animator;
    private Vector3 startPosition;
    private Quaternion startRotation;

    public void Init()
    {
        animator = GetComponentInChildren<Animator>();
        startPosition = transform.localPosition;
        startRotation = transform.localRotation;
    }

    public void SetActive(bool active)
    {
        gameObject.SetActive(active);
    }

    public void Cleanup()
    {
        transform.localPosition = startPosition;
        transform.localRotation = startRotation;
    }

    public void PlayTappedAnim()
    {
        animator.SetTrigger("tapped");
    }

    public void PlayDefeatAnim()
    {
        animator.SetTrigger("defeat");
    }
}
