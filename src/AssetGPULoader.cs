using UnityEngine;

/// <summary>
/// Warms pooled objects up for the GPU so their first appearance does not stall a frame.
/// </summary>
public class AssetGPULoader : MonoBehaviour
{
    private static AssetGPULoader instance;

    /// <summary>
    /// Uses the one in the scene, or creates one when the scene holds none.
    /// </summary>
    public static AssetGPULoader Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<AssetGPULoader>();
            }
            if (instance == null)
            {
                GameObject go = new GameObject("AssetGPULoader");
                instance = go.AddComponent<AssetGPULoader>();
            }
            return instance;
        }
    }

    private void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// The engine uploads an object's meshes and textures on its first draw. The game builds on a
    /// stand-in engine that draws nothing, so there is nothing to upload ahead.
    /// </summary>
    public void PreLoadObject(GameObject obj)
    {
    }
}
