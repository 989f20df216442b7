/*
 * Merges groups of scene objects into static batches under this object half a second after start.
 * Groups in combinedMesh are always combined, then the groups listed for the selected quality
 * level. Each group becomes its own StaticBatchingUtility.Combine call with this object as root.
 */
using System.Collections.Generic;
using UnityEngine;

public class MeshCombiner : MultiQuality
{
    [System.Serializable]
    public class QualityCombine
    {
        public Quality quality;
        public List<CombineData> combinedMesh;
    }

    [System.Serializable]
    public class CombineData
    {
        [SerializeField]
        public GameObject[] child;
    }

    public QualityCombine[] settings;
    [SerializeField] public List<CombineData> combinedMesh = new List<CombineData>();

    void Start()
    {
        // Combine runs by name through Invoke after 0.5 seconds rather than in Start itself.
        this.Invoke("Combine", .5f);
    }

    void Combine()
    {
        List<GameObject> children = new List<GameObject>();

        for (int x = 0; x < combinedMesh.Count; x++)
        {
            // One list is reused for every group, so it is cleared first and each batch holds only
            // that group's children.
            children.Clear();
            CombineData cc = combinedMesh[x];
            if (cc == null)
                continue;

            for (int i = 0; i < cc.child.Length; i++)
            {
                if (cc.child[i] != null)
                    children.Add(cc.child[i]);
            }

            if (children.Count > 0)
                StaticBatchingUtility.Combine(children.ToArray(), gameObject);
        }

        // A quality index with no matching entry in settings skips the per-quality groups; the
        // shared groups above are already combined.
        if (selectedQualityNo >= settings.Length)
            return;

        QualityCombine st = settings[selectedQualityNo];

        for (int x = 0; x < st.combinedMesh.Count; x++)
        {
            children.Clear();
            CombineData cc = st.combinedMesh[x];
            if (cc == null)
                continue;

            for (int i = 0; i < cc.child.Length; i++)
            {
                if (cc.child[i] != null)
                    children.Add(cc.child[i]);
            }

            if (children.Count > 0)
                StaticBatchingUtility.Combine(children.ToArray(), gameObject);
        }
    }
}
