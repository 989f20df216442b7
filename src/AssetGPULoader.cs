using System.Collections;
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
    /// The engine uploads an object's meshes and textures on its first draw, so a pooled object is
    /// shown for one frame while it still sits in the pool, then hidden again. An object taken from
    /// the pool before then is left as it is.
    /// </summary>
    public void PreLoadObject(GameObject obj)
    {
        StartCoroutine(DrawOnce(obj));
    }

    private IEnumerator DrawOnce(GameObject obj)
    {
        yield return null;
        if (obj == null || obj.activeSelf)
        {
            yield break;
        }
        obj.SetActive(true);
        yield return null;
        if (obj != null)
        {
            obj.SetActive(false);
        }
    }
}
