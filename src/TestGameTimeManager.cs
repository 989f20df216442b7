using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Test screen label: GameTimeController shows in ServerTime how many hours the external clock is
/// off from the server time.
/// </summary>
public class TestGameTimeManager : MonoBehaviour
{
    public static TestGameTimeManager instance;

    public Text ServerTime;

    private void Awake()
    {
        instance = this;
    }
}
