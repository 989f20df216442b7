// Stand-in for Unity's UnityEngine.LayerMask: layer names to bit masks, from a fixed table of the layers the game names.
using System;

namespace UnityEngine
{
    public struct LayerMask
    {
        // Unity's built-in layers plus the project's own "Trophy" layer (its number is this stand-in's choice).
        private static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "Trophy" };

        public static int NameToLayer(string layerName) { return Array.IndexOf(names, layerName); }

        public static int GetMask(params string[] layerNames)
        {
            int mask = 0;
            foreach (string layerName in layerNames)
            {
                int layer = NameToLayer(layerName);
                if (layer >= 0)
                {
                    mask |= 1 << layer;
                }
            }
            return mask;
        }
    }
}
