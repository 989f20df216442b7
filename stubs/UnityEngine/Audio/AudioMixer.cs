// Stand-in for Unity's UnityEngine.Audio.AudioMixer: exposed parameters are stored and read back (nothing is heard).
using System.Collections.Generic;

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        private readonly Dictionary<string, float> parameters = new Dictionary<string, float>();

        public bool SetFloat(string name, float value)
        {
            parameters[name] = value;
            return true;
        }

        // Unity answers false for a parameter the mixer does not expose; here one that was never set.
        public bool GetFloat(string name, out float value)
        {
            return parameters.TryGetValue(name, out value);
        }
    }
}
