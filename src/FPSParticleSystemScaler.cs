/*
 * Each frame, including in edit mode, compares particlesScale with the last applied scale. When
 * they differ, it multiplies every child particle system's start size and start speed by the
 * ratio.
 */
using UnityEngine;

[ExecuteInEditMode]
public class FPSParticleSystemScaler : MonoBehaviour
{
    private float oldScale;
    public float particlesScale = 1f;

    void Start()
    {
        oldScale = particlesScale;
    }

    void Update()
    {
        if (particlesScale != oldScale)
        {
            foreach (ParticleSystem particles in GetComponentsInChildren<ParticleSystem>())
            {
                // The ratio makes changes build on each other. For example, going from 1 to 2
                // doubles both values, and a later change back to 1 halves them again.
                particles.startSize *= particlesScale / oldScale;
                particles.startSpeed *= particlesScale / oldScale;
            }
            oldScale = particlesScale;
        }
    }
}
