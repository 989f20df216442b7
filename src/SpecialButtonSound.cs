/*
 * Plays a set clip through a chosen mixer group whenever the button on the same object is clicked,
 * reusing the object's AudioSource or adding one.
 */
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class SpecialButtonSound : MonoBehaviour {
	private AudioSource audioSource;
	public AudioClip clip;
	public AudioMixerGroup mixer;
	
	// Use this for initialization
	void Start () {
		SetAudioSource();
		Button button = GetComponent<Button>();
		button.onClick.AddListener(PlaySound);
	}

	public void PlaySound(){
		audioSource.Play();
	}

	void SetAudioSource(){
		audioSource = GetComponent<AudioSource>();
		if (audioSource == null)
			audioSource = gameObject.AddComponent<AudioSource>();
		// With playOnAwake off, an added source stays silent until a click.
		audioSource.playOnAwake = false;
		audioSource.clip = clip;
		audioSource.outputAudioMixerGroup = mixer;
	}
}
