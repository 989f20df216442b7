/*
 * Switches the given lights off just before this camera culls and back on after it renders, so
 * they do not light what it draws; lightCullEnable turns this off.
 */
using UnityEngine;
using MIVEFEN.LightmapHelper;

public class LightsCamera : MonoBehaviour
{
    Light[] lights;
    int lenght;

    public bool lightCullEnable = true;

    /// <summary>
    /// The length is cached here, so the loops use the array passed in the most recent call; before
    /// any call both loops do nothing.
    /// </summary>
    public void SetLights(Light[] l)
    {
        lenght = l.Length;
        lights = l;
    }

    void OnPreCull()
    {
        if (!lightCullEnable) return;
        for (int i = 0; i < lenght; i++)
        {
            lights[i].enabled = false;
        }
    }

    void OnPostRender()
    {
        if (!lightCullEnable) return;
        for (int i = 0; i < lenght; i++)
        {
            lights[i].enabled = true;
        }
    }
}
