using UnityEngine;
using UnityEngine.Audio;

/// <summary>
/// Music and sound volumes, 0 to 1 as the option sliders show them. They are applied to the master
/// mixer's exposed parameters in decibels and saved, so they survive a restart.
/// </summary>
public class AudioController : MonoBehaviour
{
    private static AudioController instance;

    private const string MusicParameter = "MusicVolume";
    private const string SoundParameter = "SoundVolume";
    // A silent channel sits at the mixer's floor of -80 dB.
    private const float MinDecibels = -80f;

    private AudioMixer mixer;

    /// <summary>
    /// Uses the one in the scene, or creates one when the scene holds none.
    /// </summary>
    public static AudioController Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<AudioController>();
            }
            if (instance == null)
            {
                GameObject go = new GameObject("AudioController");
                instance = go.AddComponent<AudioController>();
            }
            return instance;
        }
    }

    private void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Applies the saved volumes to the mixer; full volume when nothing is saved.
    /// </summary>
    public void Init(AudioMixer masterMixer)
    {
        mixer = masterMixer;
        SetVolume(MusicParameter, PlayerPrefsController.GetFloat(MusicParameter, 1f));
        SetVolume(SoundParameter, PlayerPrefsController.GetFloat(SoundParameter, 1f));
    }

    public float MusicVolume
    {
        get { return GetVolume(MusicParameter); }
        set
        {
            SetVolume(MusicParameter, value);
            PlayerPrefsController.SetFloat(MusicParameter, value);
        }
    }

    public float SoundVolume
    {
        get { return GetVolume(SoundParameter); }
        set
        {
            SetVolume(SoundParameter, value);
            PlayerPrefsController.SetFloat(SoundParameter, value);
        }
    }

    /// <summary>
    /// Loudness is logarithmic: 1 is 0 dB, 0.1 is -20 dB, 0 is the floor.
    /// </summary>
    private void SetVolume(string parameter, float volume)
    {
        mixer.SetFloat(parameter, Mathf.Clamp(20f * Mathf.Log10(volume), MinDecibels, 0f));
    }

    private float GetVolume(string parameter)
    {
        float decibels;
        mixer.GetFloat(parameter, out decibels);
        if (decibels <= MinDecibels)
        {
            return 0f;
        }
        return Mathf.Pow(10f, decibels / 20f);
    }
}
