// Stand-in for Unity's legacy UnityEngine.Animation, AnimationClip and AnimationState: nothing animates. Play records
// the clip's name, and isPlaying is true only in the frame Play was called. Clips a prefab would hold are blank
// placeholders (length 0 unless set), made on first use by name.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AnimationClip : Object
    {
        // Stand-in only: a clip has no curves here, so its length is just a stored number.
        public float length { get; set; }
    }

    public class AnimationState
    {
        public AnimationClip clip { get; set; }

        public float time { get; set; }
    }

    public class Animation : Behaviour
    {
        [SerializeField]
        private AnimationClip m_Clip;

        [SerializeField]
        private List<AnimationClip> m_Clips = new List<AnimationClip>();

        [System.NonSerialized]
        private Dictionary<string, AnimationState> states;

        [System.NonSerialized]
        private int playFrame = -1;

        // Stand-in only: the name of the clip the last Play or Blend started.
        public string lastPlayed { get; private set; }

        public AnimationClip clip
        {
            get
            {
                if (m_Clip == null)
                {
                    m_Clip = GetClip("");
                }
                return m_Clip;
            }
            set { m_Clip = value; }
        }

        public AnimationState this[string name]
        {
            get
            {
                if (states == null)
                {
                    states = new Dictionary<string, AnimationState>();
                }
                AnimationState state;
                if (!states.TryGetValue(name, out state))
                {
                    state = new AnimationState { clip = GetClip(name) };
                    states[name] = state;
                }
                return state;
            }
        }

        public bool isPlaying { get { return playFrame >= 0 && playFrame == Time.frameCount; } }

        public AnimationClip GetClip(string name)
        {
            foreach (AnimationClip c in m_Clips)
            {
                if (c != null && c.name == name)
                {
                    return c;
                }
            }
            AnimationClip placeholder = new AnimationClip { name = name };
            m_Clips.Add(placeholder);
            return placeholder;
        }

        public bool Play() { return Play(clip.name); }

        public bool Play(string animation)
        {
            lastPlayed = animation;
            playFrame = Time.frameCount;
            return true;
        }

        public void Blend(string animation) { Play(animation); }

        public void Stop() { playFrame = -1; }

        public void Stop(string name)
        {
            if (lastPlayed == name)
            {
                Stop();
            }
        }

        public void Rewind()
        {
        }

        public void Rewind(string name)
        {
        }

        public void Sample()
        {
        }
    }
}
