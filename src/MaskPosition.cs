/*
 * Sizes and places a highlight mask, and optionally a button overlay, over a target UI element
 * using offset and scale settings.
 */
using UnityEngine;

public class MaskPosition : MonoBehaviour
{
    public RectTransform Button;
    public RectTransform Mask;
    public GameObject Target;

    public float Ychange;
    public float Xchange;
    public float widthChange = 1;
    public float heightChange = 1;

    void OnEnable()
    {
        if(Target == null) { return; }
        RectTransform t = Target.transform.GetComponent<RectTransform>();
        // The mask takes the target's rect scaled by the factors; for example, 200 by 80 with
        // widthChange 1.2 gives 240 by 80. Offsets are divided by 100, so Ychange 50 moves the
        // mask 0.5 units up.
        Mask.sizeDelta = new Vector2((t.rect.width) * widthChange, (t.rect.height) * heightChange);
        Mask.transform.position = Target.transform.position + new Vector3(Xchange / 100, Ychange / 100, 0);

        if(Button != null)
        {
            Button.sizeDelta = Mask.sizeDelta;
            Button.transform.position = Mask.transform.position;
        }
    }

    public void setFromTransform(Transform trans)
    {
        RectTransform t = trans.transform.GetComponent<RectTransform>();
        Mask.sizeDelta = new Vector2((t.rect.width) * widthChange, (t.rect.height) * heightChange);
        Mask.transform.position = trans.position + new Vector3(Xchange / 100, Ychange / 100, 0);

        if (Button != null)
        {
            Button.sizeDelta = Mask.sizeDelta;
            Button.transform.position = Mask.transform.position;
        }
    }
}
