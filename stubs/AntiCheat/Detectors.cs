// Stand-in for CodeStage Anti-Cheat Toolkit's detectors (CodeStage.AntiCheat.Detectors): they start
// but never fire, as nothing here can be hacked.
using UnityEngine.Events;

namespace CodeStage.AntiCheat.Detectors
{
    public class SpeedHackDetector
    {
        public static void StartDetection(UnityAction callback)
        {
        }
    }

    public class InjectionDetector
    {
        public static void StartDetection(UnityAction callback)
        {
        }
    }
}
