/*
 * Animates a BigNumber shown in a TextMesh toward a target over one second, with an AnimationCurve
 * shaping the progress. SetDesiredNumber starts a run. ComputeValue advances the timer, and Update
 * or ComputedValueString call it. SetText writes the prefixed amount.
 */
using UnityEngine;
using UnityEngine.UI;

public class BigNumberAnimator : MonoBehaviour
{
    public BigNumber desiredValue;
    public BigNumber currentValue;
    public BigNumber startValue;
    public TextMesh text;

    private bool animate;
    private float timer;
    public AnimationCurve animCurve;
    public string prefix;
    public bool canChangeValue = true;

    public bool IsAnimating()
    {
        return animate;
    }

    public void SetText()
    {
        text.text = prefix + currentValue.GetAmount();
    }

    public void StopAnimation()
    {
        animate = false;
        currentValue = desiredValue;
    }

    internal string SetValue(BigNumber number)
    {
        animate = false;
        startValue = currentValue = number;

        return number.GetAmount();
    }

    public void SetDesiredNumber(BigNumber val)
    {
        desiredValue = val;
        // Restarts from whatever value is currently showing, so retargeting mid-animation
        // continues smoothly instead of jumping back.
        startValue = currentValue;
        if (val == currentValue)
            return;
        animate = true;
        timer = 0;
    }

    // Update is called once per frame
    void Update()
    {
        if (animate && canChangeValue)
        {
            currentValue = ComputeValue();

            SetText();
        }


    }

    public BigNumber ComputeValue()
    {
        timer += Time.deltaTime;

        // Past one second the curve is bypassed and t becomes 1, so a timer of 1.02 lands exactly
        // on desiredValue and ends the run.
        if (timer >= 1)
        {
            animate = false;
            return LerpBN(startValue, desiredValue, 1);
        }
        else
        {
            float a = animCurve.Evaluate(timer);
            return LerpBN(startValue, desiredValue, a);
        }

    }


    public BigNumber LerpBN(BigNumber a, BigNumber b, float t)
    {
        // Clamping keeps a curve that overshoots 1 or dips below 0 from pushing the value outside
        // start and target.
        return a + (b - a) * Mathf.Clamp01(t);
    }

    /// <summary>
    /// Each call advances the timer by deltaTime, so calling this in a frame where Update also
    /// animates advances twice.
    /// </summary>
    internal string ComputedValueString()
    {
        currentValue = ComputeValue();
        return currentValue.GetAmount();
    }
}
