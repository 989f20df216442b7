using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The player's performance (PR) shown above the open menu; it follows every gear score change.
/// </summary>
public class MenuGearScore : MonoBehaviour
{
    public Text gearScoreText;

    public void Init()
    {
        PlayerGearScoreController.OnTotalGearScoreChanged += Refresh;
        Hide();
    }

    void OnDestroy()
    {
        PlayerGearScoreController.OnTotalGearScoreChanged -= Refresh;
    }

    public void Show()
    {
        gameObject.SetActive(true);
        Refresh(PlayerGearScoreController.GetTotalGearScore());
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    private void Refresh(BigNumber gearScore)
    {
        gearScoreText.text = "PR " + gearScore.GetAmount();
    }
}
