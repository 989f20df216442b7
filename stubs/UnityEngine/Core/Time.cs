// Stand-in for Unity's UnityEngine.Time: reads the simulated clock that EngineHost.Step advances by a fixed frame
// length (EngineHost.FrameTime, unscaled) times timeScale; while the application is paused only the real time
// (realtimeSinceStartup, unscaledTime) moves on. Nothing reads the wall clock.
namespace UnityEngine
{
    public static class Time
    {
        internal static double s_time, s_realtime;
        internal static int s_frameCount;
        static float s_deltaTime, s_unscaledDeltaTime;

        internal static void Reset()
        {
            s_time = s_realtime = 0;
            s_frameCount = 0;
            s_deltaTime = s_unscaledDeltaTime = 0f;
            timeScale = 1f;
            fixedDeltaTime = 0.02f;
        }

        internal static void Advance(float frame)
        {
            s_frameCount++;
            s_unscaledDeltaTime = frame;
            s_deltaTime = frame * timeScale;
            s_time += s_deltaTime;
            s_realtime += frame;
        }

        public static float time { get { return (float)s_time; } }

        public static float deltaTime { get { return s_deltaTime; } }

        public static float unscaledDeltaTime { get { return s_unscaledDeltaTime; } }

        public static float unscaledTime { get { return (float)s_realtime; } }

        public static float realtimeSinceStartup { get { return (float)s_realtime; } }

        public static float timeScale { get; set; } = 1f;

        public static float fixedDeltaTime { get; set; } = 0.02f;

        public static int frameCount { get { return s_frameCount; } }

        public static int renderedFrameCount { get { return s_frameCount; } }
    }
}
