/*
 * A floating label that shows either text or an icon and turns to match the camera. SetText shows
 * the text mesh and hides the icon, and SetIcon does the reverse. Start gets the camera transform
 * from MainCam and writes infoText. FixedUpdate copies the camera's forward so the label faces the
 * same way as the camera. SetDesiredNumber passes the value to the BigNumberAnimator.
 */
using UnityEngine;

public class PerformanceInfoUIScript : MonoBehaviour
{
    [Header("Text")]
    public TextMesh tm;
    public string infoText;

    Transform camTR;
    public SpriteRenderer icon;
    public BigNumberAnimator numberAnimator;

    public void SetDesiredNumber(BigNumber number)
    {
        numberAnimator.SetDesiredNumber(number);
    }

    public void SetText(string newText)
    {
        tm.gameObject.SetActive(true);
        icon.enabled = false;
        infoText = newText;
        tm.text = infoText;
    }

    // Use this for initialization
    void Start()
    {
        camTR = MainCam.GetCameraTransform();
        tm.text = infoText;
    }

    // Update is called once per frame
    void FixedUpdate()
    {
        if (camTR != null)
        {
            this.transform.forward = camTR.forward;
        }
    }

    internal void SetIcon()
    {
        icon.enabled = true;
        if (tm.gameObject.activeInHierarchy)
        {
            tm.gameObject.SetActive(false);
        }
    }
}
