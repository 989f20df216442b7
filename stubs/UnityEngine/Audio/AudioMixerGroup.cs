// Stand-in for Unity's UnityEngine.Audio.AudioMixerGroup: a mixer channel an AudioSource can be routed to.
namespace UnityEngine.Audio
{
    public class AudioMixerGroup : Object
    {
    }
}
