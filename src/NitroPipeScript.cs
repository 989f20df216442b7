/*
 * Sets the start color of particles from the assigned particle system.
 */
using UnityEngine;

public class NitroPipeScript : MonoBehaviour
{
    public ParticleSystem particle;

    public void SetNitroColor(Color color)
    {
        ParticleSystem.MainModule main = particle.main;
        main.startColor = color;
    }
}
