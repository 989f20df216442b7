// Stand-in for Unity's UnityEngine.LODGroup: the number of detail levels and the forced one, stored.
namespace UnityEngine
{
    public class LODGroup : Component
    {
        public int lodCount { get; set; }

        // Stand-in only: the level the last ForceLOD chose (-1 lets the camera choose).
        public int forcedLOD { get; private set; } = -1;

        public void ForceLOD(int index) { forcedLOD = index; }
    }
}
