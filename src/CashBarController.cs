/*
 * Shows four currency balances with animated counters. Show activates the bar, snaps each animator
 * to the current amount and subscribes one handler per currency. Each handler only sets the
 * animator's target, and Update writes the text while an animator is moving. Hide reverses Show,
 * so the calls must be paired to avoid duplicate handlers.
 */
using UnityEngine;

public class CashBarController : MonoBehaviour
{
    public TextManager softMoney;
    public TextManager ascendMoney;
    public TextManager premiumMoney;
    public TextManager collectMoney;

    public BigNumberAnimator softAnimator;
    public BigNumberAnimator ascendAnimator;
    public BigNumberAnimator premiumAnimator;
    public BigNumberAnimator collectAnimator;


    public void Init()
    {
        // Initialising the bar is the same as showing it.
        Show();
    }

    public void Show()
    {
        gameObject.SetActive(true);



        softMoney.SetText(FormatText(softAnimator.SetValue(PlayerAmountController.Instance.SoftAmount)), IconIndex.Cash);
        ascendMoney.SetText(FormatText(ascendAnimator.SetValue(PlayerAmountController.Instance.AscendAmount)), IconIndex.Ascend);
        premiumMoney.SetText(FormatText(premiumAnimator.SetValue(PlayerAmountController.Instance.PremiumAmount)), IconIndex.Premium);
        collectMoney.SetText(FormatText(collectAnimator.SetValue(PlayerAmountController.Instance.CollectAmount)), IconIndex.Collect);

        PlayerAmountController.Instance.SoftAction += UpdateSoft;
        PlayerAmountController.Instance.AscendAction += UpdateAscend;
        PlayerAmountController.Instance.PremiumAction += UpdatePremium;
        PlayerAmountController.Instance.CollectAction += UpdateCollect;
    }

    public void Hide()
    {
        gameObject.SetActive(false);
        PlayerAmountController.Instance.SoftAction -= UpdateSoft;
        PlayerAmountController.Instance.AscendAction -= UpdateAscend;
        PlayerAmountController.Instance.PremiumAction -= UpdatePremium;
        PlayerAmountController.Instance.CollectAction -= UpdateCollect;
        // Stops any animation still running so it does not continue while the bar is hidden.
        softAnimator.StopAnimation();
        ascendAnimator.StopAnimation();
        premiumAnimator.StopAnimation();
        collectAnimator.StopAnimation();
    }

    void UpdateSoft()
    {
        softAnimator.SetDesiredNumber(PlayerAmountController.Instance.SoftAmount);
    }

    void Update()
    {
        if (softAnimator.IsAnimating())
        {
            softMoney.SetText(FormatText(softAnimator.ComputedValueString()), IconIndex.Cash);
        }
        if (ascendAnimator.IsAnimating())
        {
            ascendMoney.SetText(FormatText(ascendAnimator.ComputedValueString()), IconIndex.Ascend);
        }
        if (premiumAnimator.IsAnimating())
        {
            premiumMoney.SetText(FormatText(premiumAnimator.ComputedValueString()), IconIndex.Premium);
        }
        if (collectAnimator.IsAnimating())
        {
            collectMoney.SetText(FormatText(collectAnimator.ComputedValueString()), IconIndex.Collect);
        }
    }

    void UpdateAscend()
    {
        ascendAnimator.SetDesiredNumber(PlayerAmountController.Instance.AscendAmount);
    }

    void UpdatePremium()
    {
        premiumAnimator.SetDesiredNumber(PlayerAmountController.Instance.PremiumAmount);
    }

    void UpdateCollect()
    {
        collectAnimator.SetDesiredNumber(PlayerAmountController.Instance.CollectAmount);
    }


    string FormatText(string text)
    {
        // Escaped braces keep a literal "{0}" in front of the value, so "120" becomes "{0}120".
        return string.Format("{{0}}{0}", text);
    }
}
