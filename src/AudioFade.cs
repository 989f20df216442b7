/*
 * Fades the loop source's volume linearly over fadeTime seconds in a coroutine; each call stops
 * the running fade first, so a new fade starts from the current volume.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Loop sound that fades in on StartPlay and fades out, then stops, on EndPlay.
/// </summary>
public class AudioFade : MonoBehaviour
{
    public AudioSource source;
    public float fadeTime = 0.5f;
    public float maxVolume = 1f;

    public void StartPlay()
    {
        StopAllCoroutines();
        source.volume = 0;
        source.Play();
        StartCoroutine(Fade(maxVolume));
    }

    public void EndPlay()
    {
        StopAllCoroutines();
        StartCoroutine(Fade(0));
    }

    private IEnumerator Fade(float target)
    {
        float start = source.volume;
        float time = 0;
        while (time < fadeTime)
        {
            time += Time.deltaTime;
            // Lerp clamps the ratio, so the last frame cannot overshoot; halfway through a fade
            // from 1 to 0 the volume is 0.5.
            source.volume = Mathf.Lerp(start, target, time / fadeTime);
            yield return null;
        }
        source.volume = target;
        // Only a fade to silence stops the source.
        if (target == 0)
        {
            source.Stop();
        }
    }
}
