// Stand-in for Unity's UnityEngine.ParticleSystem: play state, start colour and bursts are stored; no particles exist.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        public struct Burst
        {
            public float time;
            public short count;

            public Burst(float time, short count) { this.time = time; this.count = count; }
        }

        // Unity's modules are views onto their system, so setting a copy's value changes the system.
        public struct MainModule
        {
            internal ParticleSystem system;

            public Color startColor { get { return system.m_StartColor; } set { system.m_StartColor = value; } }
        }

        public struct EmissionModule
        {
            internal ParticleSystem system;

            public void SetBursts(Burst[] bursts) { system.m_Bursts = bursts; }
        }

        [SerializeField]
        private Color m_StartColor = Color.white;

        [SerializeField]
        private Burst[] m_Bursts = new Burst[0];

        [System.NonSerialized]
        private bool playing;

        public MainModule main { get { return new MainModule { system = this }; } }

        public EmissionModule emission { get { return new EmissionModule { system = this }; } }

        public bool isPlaying { get { return playing; } }

        // Stand-in only: how many particles Emit has asked for in all.
        public int emitted { get; private set; }

        public void Play() { Play(true); }

        public void Play(bool withChildren) { playing = true; }

        public void Stop() { Stop(true); }

        public void Stop(bool withChildren) { playing = false; }

        public void Emit(int count) { emitted += count; }
    }
}
