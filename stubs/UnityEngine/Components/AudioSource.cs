// Stand-in for Unity's UnityEngine.AudioSource and AudioClip: settings are stored and Play/Stop are recorded; nothing
// is heard. A one-shot sound counts as playing only in the frame Play was called; a looping one until Stop.
using UnityEngine.Audio;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        // Stand-in only: there are no samples, so the length is just a stored number.
        public float length { get; set; }
    }

    public class AudioSource : Behaviour
    {
        [System.NonSerialized]
        private int playFrame = -1;

        [System.NonSerialized]
        private bool playing;

        public AudioClip clip { get; set; }

        public float volume { get; set; } = 1f;

        public bool loop { get; set; }

        public bool playOnAwake { get; set; } = true;

        public AudioMixerGroup outputAudioMixerGroup { get; set; }

        public bool isPlaying { get { return playing && (loop || playFrame == Time.frameCount); } }

        public void Play()
        {
            playing = true;
            playFrame = Time.frameCount;
        }

        public void Stop() { playing = false; }
    }
}
