// Stand-in for Unity's UnityEngine.Audio.AudioMixerSnapshot: TransitionTo records which snapshot is active.
namespace UnityEngine.Audio
{
    public class AudioMixerSnapshot : Object
    {
        // Stand-in only: the snapshot the last TransitionTo chose.
        public static AudioMixerSnapshot active { get; private set; }

        public void TransitionTo(float timeToReach)
        {
            active = this;
        }
    }
}
