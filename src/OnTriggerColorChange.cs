/*
 * At start, removes any Rigidbody and Collider on this object and then destroys this component.
 * ChangeColor and ReverseColor fade the renderer's material between baseColor and baseChangeColor
 * over timeDelay seconds. They blend _Color and also blend _Reflection between baseRefStr and
 * baseChangeColor's alpha.
 */
using System.Collections;
using UnityEngine;

public class OnTriggerColorChange : MonoBehaviour
{
    public Renderer rend;
    public float timeDelay;

    float baseRefStr;

    Color baseColor = Color.black;
    Color baseChangeColor = Color.black;

    private void Start()
    {
        Rigidbody rb = this.GetComponent<Rigidbody>();
        if (rb)
        { Destroy(rb); }

        Collider col = this.GetComponent<Collider>();
        if (col)
        { Destroy(col); }

        Destroy(this);
    }

    IEnumerator ChangeColor()
    {
        float timeTaken = 0;

        // With timeDelay 0 the loop never runs and nothing is set. Otherwise the blend factor is
        // timeTaken / timeDelay; with timeDelay 0.5, a timeTaken of 0.25 gives 0.5.
        while (timeTaken < timeDelay)
        {
            Color currentColor = Color.Lerp(baseColor, baseChangeColor, timeTaken / timeDelay);
            // The alpha channel of baseChangeColor is used as the target reflection strength, not
            // as transparency.
            float currentReflection = Mathf.Lerp(baseRefStr, baseChangeColor.a, timeTaken / timeDelay);

            rend.material.SetColor("_Color", currentColor);
            rend.material.SetFloat("_Reflection", currentReflection);

            timeTaken += Time.deltaTime;
            yield return null;
        }
    }

    IEnumerator ReverseColor()
    {
        float timeTaken = 0;
        while (timeTaken < timeDelay)
        {
            Color currentColor = Color.Lerp(baseChangeColor, baseColor, timeTaken / timeDelay);
            float currentReflection = Mathf.Lerp(baseChangeColor.a, baseRefStr, timeTaken / timeDelay);

            rend.material.SetColor("_Color", currentColor);
            rend.material.SetFloat("_Reflection", currentReflection);

            timeTaken += Time.deltaTime;
            yield return null;
        }
    }
}
