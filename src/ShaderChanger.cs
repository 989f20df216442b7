/*
 * Switches every listed renderer's material to the REMOVE_CURVED shader variant; the list can be
 * filled from children, inactive ones included, through a context menu.
 */
using UnityEngine;

public class ShaderChanger : MonoBehaviour
{
    public Renderer[] renderers;

    [ContextMenu("FindRenderers")]
    void FindRenderers ()
    {
        renderers = GetComponentsInChildren<Renderer>(true);
    }

    public void DeactivateCurved ()
    {
        for (int i = 0; i < renderers.Length; i++)
        {
            if (renderers[i] != null)
            {
                renderers[i].material.EnableKeyword("REMOVE_CURVED");
            }
        }
    }

}
