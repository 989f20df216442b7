using UnityEngine;

public static class LayerHelper
{
    /// <summary>
    /// Puts the object and everything under it on the layer, e.g. so only the garage camera draws a
    /// car model.
    /// </summary>
    public static void SetLayerRecursively(GameObject go, int layer)
    {
        go.layer = layer;
        for (int i = 0; i < go.transform.childCount; i++)
        {
            SetLayerRecursively(go.transform.GetChild(i).gameObject, layer);
        }
    }
}
