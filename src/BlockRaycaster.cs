/*
 * Turns off the assigned GraphicRaycaster for t real-time seconds, then back on, so the UI ignores
 * clicks meanwhile even while time is scaled.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BlockRaycaster : MonoBehaviour {

    private float time;
    public GraphicRaycaster raycaster;
    public void Block(float t)
    {
        time = t;
        StartCoroutine("BlockCoroutine");
        
    }

    private IEnumerator BlockCoroutine()
    {
        raycaster.enabled = false;
        yield return new WaitForSecondsRealtime(time);
        raycaster.enabled = true;
    }
}
