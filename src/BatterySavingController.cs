using UnityEngine;

/// <summary>
/// Battery saving: after idleTime seconds without a touch a dark overlay covers the screen. A touch
/// or WakeUp removes it and restarts the count.
/// </summary>
public class BatterySavingController : MonoBehaviour
{
    public GameObject savingOverlay;
    public float idleTime = 120f;

    private float idleTimer;

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            WakeUp();
            return;
        }
        idleTimer += Time.unscaledDeltaTime;
        if (idleTimer >= idleTime && !savingOverlay.activeSelf)
        {
            savingOverlay.SetActive(true);
        }
    }

    public void WakeUp()
    {
        idleTimer = 0;
        savingOverlay.SetActive(false);
    }
}
