/*
 * Runs in edit mode as well and holds per-quality graphic settings, each with a best-LOD distance
 * and lists of quality meshes and excluded renderers, plus objects marked as removable.
 */
using UnityEngine;
using System.Collections.Generic;
using MIVEFEN.LightmapHelper;

[ExecuteInEditMode]
public class SceneBuilder : MonoBehaviour
{
    static GameObject[] rootGo;
    static SceneBuilder instance;

    public GraphicSettings[] settings;
    [Range(0, 2)]
    int selectedQualityNo = 0;

    [System.Serializable]
    public class GraphicSettings
    {
        public Quality quality;
        public float distanceForBestLod;
        public List<Renderer> qualityMeshes;
        public List<Renderer> excludedRenderers;
    }

    public List<GameObject> removeableElements = new List<GameObject>();

    static List<Transform> lods = new List<Transform>();
    /// <summary>
    /// Public and static, so one dictionary is shared by all SceneBuilder instances and other
    /// classes can reach it.
    /// </summary>
    public static Dictionary<LightmapSetter, List<LightmapSetter>> templates = new Dictionary<LightmapSetter, List<LightmapSetter>>();
    static List<GameObject> moduleEmpties = new List<GameObject>();

}
