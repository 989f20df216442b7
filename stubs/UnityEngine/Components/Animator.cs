// Stand-in for Unity's UnityEngine.Animator: parameters are stored (triggers stay set until reset); no state machine runs.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        private readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        private readonly HashSet<string> triggers = new HashSet<string>();

        public bool isInitialized { get { return gameObject.activeInHierarchy; } }

        // Stand-in only: the state the last Play jumped to.
        public string playedState { get; private set; }

        public void Play(string stateName) { playedState = stateName; }

        public void SetTrigger(string name) { triggers.Add(name); }

        public void ResetTrigger(string name) { triggers.Remove(name); }

        public void SetBool(string name, bool value) { bools[name] = value; }

        // A trigger reads true while set, as in Unity.
        public bool GetBool(string name)
        {
            bool value;
            return bools.TryGetValue(name, out value) ? value : triggers.Contains(name);
        }
    }
}
