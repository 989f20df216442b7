// Stand-in for Unity's UnityEngine.UI.VertexHelper: collects the vertices and triangles a Graphic builds (nothing renders them).
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class VertexHelper
    {
        private readonly List<Vector3> positions = new List<Vector3>();
        private readonly List<int> indices = new List<int>();

        public int currentVertCount { get { return positions.Count; } }
        public int currentIndexCount { get { return indices.Count; } }

        public void Clear()
        {
            positions.Clear();
            indices.Clear();
        }

        /// <summary>
        /// The colour and UV are dropped here, while Unity stores them with each vertex.
        /// </summary>
        public void AddVert(Vector3 position, Color color, Vector2 uv0) { positions.Add(position); }

        public void AddTriangle(int idx0, int idx1, int idx2)
        {
            indices.Add(idx0);
            indices.Add(idx1);
            indices.Add(idx2);
        }
    }
}
